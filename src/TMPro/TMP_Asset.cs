/*
 * ScriptableObject base that holds a hash code, a material and a material hash code.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TMPro
{
    [Serializable]
    public class TMP_Asset : ScriptableObject
    {
        public int hashCode;
        public Material material;
        public int materialHashCode;

    }
}
