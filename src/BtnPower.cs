/*
 * Empty marker component. ControlPowerBotton checks for it on the object hit by a tap or click.
 */
using UnityEngine;


public class BtnPower : MonoBehaviour {
}
