/*
 * Adds GameObject helpers that list direct children or push a layer, a material or the light probe
 * flag down an object tree. Each setter returns on a null root, changes the root, and recurses
 * depth first into every child unless needSetChildrens is false.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GameObjectExtension
{
    public static List<GameObject> GetChildren(this GameObject gameObject)
    {
        var outRet = new List<GameObject>();

        // Enumerating a Transform visits only its direct children, so grandchildren are not
        // included, and an object with no children gives an empty list.
        foreach (Transform transform in gameObject.transform)
        {
            outRet.Add(transform.gameObject);
        }

        return outRet;
    }

    /// <summary>
    /// レイヤーセット
    /// </summary>
    /// <param name="gameObject"></param>
    /// <param name="layerNo"></param>
    /// <param name="needSetChildrens">子供にもセットする</param>
    public static void SetLayer(this GameObject gameObject, int layerNo, bool needSetChildrens = true)
    {
        if (gameObject == null)
        {
            return;
        }

        gameObject.layer = layerNo;

        if (needSetChildrens == false)
        {
            return;
        }

        foreach (Transform transform in gameObject.transform)
        {
            // The same flag is passed down, so every descendant at any depth gets layerNo.
            SetLayer(transform.gameObject, layerNo, needSetChildrens);
        }
    }

    /// <summary>
    /// マテリアルセット
    /// </summary>
    /// <param name="gameObject"></param>
    /// <param name="setMaterial"></param>
    /// <param name="needSetChildrens"></param>
    public static void SetMaterial(this GameObject gameObject, Material setMaterial, bool needSetChildrens = true)
    {
        if (gameObject == null)
        {
            return;
        }


        // An object without a Renderer is left unchanged, but its children are still visited.
        if (gameObject.GetComponent<Renderer>())
        {
            // Assigning through .material affects only this renderer's instance, not other objects
            // that shared the earlier material.
            gameObject.GetComponent<Renderer>().material = setMaterial;   
        }

        if (needSetChildrens == false)
        {
            return;
        }

        foreach (Transform transform in gameObject.transform)
        {
            SetMaterial(transform.gameObject, setMaterial, needSetChildrens);
        }
    }

    /// <summary>
    /// UseLightProbe設定
    /// </summary>
    /// <param name="gameObject"></param>
    /// <param name="useLightProbes"></param>
    /// <param name="needSetChildrens"></param>
    public static void SetUseLightProbes(this GameObject gameObject, bool useLightProbes, bool needSetChildrens = true)
    {
        if (gameObject == null)
        {
            return;
        }

        if (gameObject.GetComponent<Renderer>())
        {
            gameObject.GetComponent<Renderer>().useLightProbes = useLightProbes;
        }

        if (needSetChildrens == false)
        {
            return;
        }

        foreach (Transform transform in gameObject.transform)
        {
            // For a root with two children, each with one child, five objects are visited in
            // depth-first order.
            SetUseLightProbes(transform.gameObject, useLightProbes, needSetChildrens);
        }
    }

}
