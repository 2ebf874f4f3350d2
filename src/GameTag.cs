/*
 * Turns tag enum values into tag strings by name, replacing underscores with spaces:
 * Building_Editor becomes "Building Editor".
 */
using UnityEngine;

public class GameTag
{
    public enum Tags
    {
        UI = 0,
        PrintActor,
        Building,
        NonObj3D,
        Object3D,
        Building_Editor,
        Object2D,
    }


    public static string GetString(Tags _tag)
    {
        return _tag.ToString().Replace('_', ' ');
    }

}
