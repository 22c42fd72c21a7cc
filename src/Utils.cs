/*
 * Scales 800×480 layout coordinates to the current screen; getX(400) at 1600 pixels wide returns
 * 800.
 */
using UnityEngine;

public class Utils {
    public static float getX(float valX)
    {
        float Xper = ((valX / 800) * 100);
        return (Xper / 100) * Screen.width;
    }
    public static float getY(float valY)
    {
        float Yper = ((valY / 480) * 100);
        return (Yper / 100) * Screen.height;
    }
}
