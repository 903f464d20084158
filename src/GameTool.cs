/*
 * Static helpers used across the game. They cover random bomb and weighted picks, switching every
 * script on tagged objects off and on, and loading prefabs from Resources under holonPrefab. They
 * also convert points between a 3D and a 2D camera and between corner and center origins, and test
 * whether the left mouse button or the first touch hits a collider this frame. The hit tests cast
 * a ray from Camera.main and compare the nearest hit with the given collider. IsPointOnObject
 * chooses the touch or the mouse test by platform. The class keeps no state, so its methods can be
 * called in any order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GameTool : MonoBehaviour
{
    public static ItemType GetItemBombNameByRandom()
    {
        // Integer Random.Range excludes its upper bound, so value runs from 1 to 5 and each bomb
        // kind has a one-in-five chance.
        int value = Random.Range(1, 6);
        if (value == 1)
            return ItemType.bomb_round;
        if (value == 2)
            return ItemType.bomb_cross;
        if (value == 3)
            return ItemType.bomb_vertical;
        if (value == 4)
            return ItemType.bomb_horizontal;
        if (value == 5)
            return ItemType.bomb_same;
        return ItemType.none;
    }

    public static void DisableMonoScriptByTag(string tagName)
    {
        // FindGameObjectsWithTag returns only active objects, and every MonoBehaviour on each of
        // them is disabled, the caller's own scripts included if they share the tag;
        // EnableMonoScriptByTag turns all of them back on, even ones that were already off before.
        GameObject[] gos = GameObject.FindGameObjectsWithTag(tagName);
        for (int i = 0; i < gos.Length; i++)
        {
            MonoBehaviour[] mbs = gos[i].GetComponents<MonoBehaviour>();
            foreach (MonoBehaviour mb in mbs)
            {
                mb.enabled = false;
            }
        }
    }

    public static void EnableMonoScriptByTag(string tagName)
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag(tagName);
        for (int i = 0; i < gos.Length; i++)
        {
            MonoBehaviour[] mbs = gos[i].GetComponents<MonoBehaviour>();
            foreach (MonoBehaviour mb in mbs)
            {
                mb.enabled = true;
            }
        }
    }

    /// <summary>
    /// The copy is destroyed right after it is made; Destroy takes effect at the end of the frame,
    /// so no instance stays in the scene.
    /// </summary>
    public static void ExLoadPrefabByName(string name)
    {
        GameObject go = null;
        LoadPrefabAsGameObject(ref go, name, null);
        Object.Destroy(go);
    }

    public static T xran<T>(List<T> list, List<int> p)
    {
        // Picks list[i] with chance p[i]/sum: rad falls in 0..sum-1, and weights are subtracted in
        // order until rad goes negative. For p = {1, 3}, rad 0 gives list[0] and rad 1 to 3 give
        // list[1]; list and p must line up by index.
        int sum = p.Sum();
        int rad = Random.Range(0, sum);

        for (int i = 0; i < p.Count; i++)
        {
            rad -= p[i];
            if (rad < 0)
                return list[i];
        }

        // Reached only when no weight pushes rad below zero, for example when every weight is
        // zero.
        return list[0];
    }

    public static void TestQuit()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // on android or on window
            Application.Quit();
        }
    }

    public static void GetGameObjectSize(ref GameObject go, ref Vector3 v3Size)
    {
        v3Size.x = go.renderer.bounds.size.x;
        v3Size.y = go.renderer.bounds.size.y;
        v3Size.z = go.renderer.bounds.size.z;
    }

    public static Vector3 WorldTransScreen(Vector3 vWorld, Camera cam3d, Camera cam2d)
    {
        // Maps a point seen by the 3D camera to the point under the same pixel in the 2D camera's
        // world, then flattens z to 0.
        Vector3 v3Screen = cam3d.WorldToScreenPoint(vWorld);
        Vector3 v3World = cam2d.ScreenToWorldPoint(v3Screen);
        v3World.z = 0;
        return v3World;
    }
    public static Vector3 ScreenTransWorld(Vector3 vScreen, Camera cam3d, Camera cam2d)
    {
        // The reverse route: the depth from the 2D camera's screen point is reused as depth for
        // the 3D camera, and z is not reset.
        Vector3 v3Screen = cam2d.WorldToScreenPoint(vScreen);
        Vector3 v3World = cam3d.ScreenToWorldPoint(v3Screen);
        return v3World;
    }
    public static void ReplaceGameObject(ref GameObject oldGo, ref GameObject newGo)
    {
        // Only position and parent carry over, not rotation or scale; oldGo is still readable
        // until the end of the frame.
        newGo.transform.position = oldGo.transform.position;
        newGo.transform.parent = oldGo.transform.parent;
        Object.Destroy(oldGo);
    }
    //trance left up to center coord
    public static void TransformLU2C(ref float pX, ref float pY, float pWidth, float pHeight)
    {
        // Flips y and moves the origin to the center: with width 100 and height 80, the point (10,
        // 10) becomes (-40, 30).
        pX = -pWidth / 2 + pX;
        pY = pHeight / 2 - pY;
    }
    //trance left bottom to center coord
    public static void TransformLB2C(ref float pX, ref float pY, float pWidth, float pHeight)
    {
        // The same x shift, but y is only moved: (10, 10) becomes (-40, -30) for a 100 by 80 area.
        pX = -pWidth / 2 + pX;
        pY = pY - pHeight / 2;
    }
    //trance center to left up coord
    public static void TransformC2LU(ref float pX, ref float pY, float pWidth, float pHeight)
    {
        // Undoes TransformLU2C: (-40, 30) becomes (10, 10) again for 100 by 80.
        pX = pX + pWidth / 2;
        pY = pHeight / 2 - pY;
    }
    public static void LoadPrefabAsGameObject(ref GameObject myGameObject, Vector3 v3Position, string prefabName, Transform trParant)
    {
        string path = "holonPrefab/" + prefabName;
        Object holonPrefab = Resources.Load(path);
        myGameObject = Object.Instantiate(holonPrefab) as GameObject;
        // The parent is set before the position, and the position is in world space, so the object
        // ends up at v3Position whatever its parent.
        myGameObject.transform.parent = trParant;
        myGameObject.transform.position = v3Position;
        // Renaming drops the clone suffix Unity adds, so the object's name equals prefabName.
        myGameObject.name = prefabName;
    }

    public static void LoadPrefabAsGameObject(ref GameObject myGameObject, string prefabName, Transform trParant = null)
    {
        LoadPrefabAsGameObject(ref myGameObject, Vector3.zero, prefabName, trParant);
    }

    public static TextMesh GetTextMesh(ref GameObject resourceGameObject)
    {
        return resourceGameObject.GetComponent("TextMesh") as TextMesh;
    }

    public static bool IsPointOnObject(Collider pCollinder)
    {
        bool isTouch = false;

        // Uses touch on iOS and Android and the mouse everywhere else, the editor included.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.Android)
        {
            isTouch = IsTouchOnObject(pCollinder);
        }
        else
        {
            isTouch = IsClickOnObject(pCollinder);
        }
        return isTouch;
    }

    public static bool IsClickOnObject(Collider pCollinder)
    {
        // True only on the frame the left button goes down; the raycast reports just the nearest
        // collider, so another collider in front gives false.
        if (!Input.GetMouseButtonDown(0)) return false;

        RaycastHit hitInfo;
        Ray ray = Camera.main.camera.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hitInfo))
        {
            if (hitInfo.collider == pCollinder)
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsTouchOnObject(Collider pCollinder)
    {
        // Any phase of the first touch counts, so this stays true on every frame a finger rests on
        // the collider.
        if (Input.touchCount <= 0) return false;

        Touch touch = Input.GetTouch(0);
        RaycastHit hitInfo;
        Ray ray = Camera.main.camera.ScreenPointToRay(touch.position);
        if (Physics.Raycast(ray, out hitInfo))
        {
            if (hitInfo.collider == pCollinder)
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsTouchOnObjectAdvance(Collider pCollinder, ref Touch touch)
    {
        if (Input.touchCount <= 0) return false;

        bool result = false;
        Touch firstTouch = Input.GetTouch(0);

        // Only the Began and Moved phases count, so a still or lifting finger gives false; touch
        // is copied out anyway, except when there is no touch at all.
        if (firstTouch.phase == TouchPhase.Began || firstTouch.phase == TouchPhase.Moved)
        {
            RaycastHit hitInfo;
            Ray ray = Camera.main.camera.ScreenPointToRay(firstTouch.position);
            if (Physics.Raycast(ray, out hitInfo))
            {
                if (hitInfo.collider == pCollinder)
                {
                    result = true;
                }
            }
        }

        touch = firstTouch;

        return result;
    }

    public static bool IsTouchOnObjectAdvance2(Collider pCollinder, ref TouchPhase touchPhase)
    {
        if (Input.touchCount <= 0) return false;

        bool result = false;
        Touch firstTouch = Input.GetTouch(0);

        if (firstTouch.phase == TouchPhase.Began || firstTouch.phase == TouchPhase.Moved)
        {
            RaycastHit hitInfo;
            Ray ray = Camera.main.camera.ScreenPointToRay(firstTouch.position);
            if (Physics.Raycast(ray, out hitInfo))
            {
                if (hitInfo.collider == pCollinder)
                {
                    result = true;
                }
            }
        }

        // Like IsTouchOnObjectAdvance, but only the phase is handed back, and it is set even when
        // the result is false.
        touchPhase = firstTouch.phase;

        return result;
    }

}
