/*
 * Holds one stage's camera settings as a serializable bundle, so it can be edited in the
 * inspector. smoothfollow blends toward these values and copies jumpSpeed to the player.
 */
using UnityEngine;
using System;


[Serializable]
public class CameraAttribute
{
    public Color fogColor;
    public float fogStart;
    public float fogEnd;
    public Color backgroudColor;
    public float bloomIntensity;
    public float distance=35;
    public float height=5;
    public float heightDamping=30;
    public float rotationDamping=4;
    public float cameraFarValue=600;
    public float jumpSpeed=10f;
}
