/*
 * Serializable pair holding a path string and a Texture2D reference.
 */
using UnityEngine;
[System.Serializable]
public class MyTexture 
{
    public string TextAssetPath;
    public Texture2D TextureRef;
}
