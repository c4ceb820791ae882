/*
 * Scales IMGUI to a virtual canvas 500 units tall and reports the virtual width that matches the
 * screen's aspect ratio.
 */
using UnityEngine;

public class ScreenUtils {

    public static float nativeWidth = 800f;
    public static float height = 500f;

    public static float width {
        get {
            return ProportionalWidth();
        }
    }

    public static void AutoResize () {
        float rate = Screen.height / height;

        GUI.matrix = Matrix4x4.TRS (
            Vector3.zero,
            Quaternion.identity,
            new Vector3(rate, rate, 1));
    }

    public static float ProportionalWidth () {

        float nativeRate = nativeWidth / height;
        float screenRate = ((float)Screen.width/(float)Screen.height);
        float ratio = screenRate / nativeRate;

        // For example, on a 1000x500 screen nativeRate is 1.6, screenRate is 2 and ratio is 1.25,
        // giving 1000. The result always equals 500 times the screen aspect.
        return nativeWidth * ratio;
    }

}
