/*
 * Plain data holder pairing an ore's display name, Qbux multiplier and icon.
 */
using UnityEngine;
using System;

public class OreInfo {
    public String Name;
    public int QbuxConversion;
    public Texture2D Icon;
}
