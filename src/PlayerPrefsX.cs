/*
 * Stores booleans in PlayerPrefs as integers and reads them back, with an optional default when
 * the key is absent.
 */
using UnityEngine;

public class PlayerPrefsX : MonoBehaviour
{

    public static void SetBool(string name, bool booleanValue){
        // True is saved as 0 and false as 1; GetBool reads it back the same way.
        PlayerPrefs.SetInt(name, booleanValue ? 0 : 1);
    }

    public static bool GetBool(string name){
        return PlayerPrefs.GetInt(name) == 0 ? true : false;
    }

    public static bool GetBool(string name, bool defaultValue){
        if(PlayerPrefs.HasKey(name)) {
            return GetBool(name);
        } else {
            return defaultValue;
        }
    }

}
