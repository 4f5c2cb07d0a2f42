/*
 * Button colours built from 0–255 channel values divided by 256, e.g. 200/256 ≈ 0.781.
 */
using UnityEngine;

public class CustomColors  {

    public static Color DisabledButtonFront = new Color(200, 199, 212, 255)/256;
    public static Color DisabledButtonBack =  new Color(182, 182, 197, 255) / 256;



}
