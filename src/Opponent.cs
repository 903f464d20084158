using UnityEngine;

public class Opponent : MonoBehaviour
{

    public Fighter fighter;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
