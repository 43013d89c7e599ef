/*
 * Keeps one of six palette indices, colorset, and applies slide, debris, background and cylinder
 * texture looks taken from parallel arrays indexed by it. ColorInitialize picks a random set that
 * avoids recent picks and applies it at once. ColorTransition steps to the next set in a fixed
 * cycle and fades to it over 1.3 seconds with coroutines, after which reset_shader commits the new
 * texture. TextureInitialize must fill textures before either runs, since both read
 * textures[colorset]. The "ex" variants repeat these steps but always use the day background.
 */
using UnityEngine;
using PrideVex;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ColorManager : Singleton<ColorManager>
{


	public GameObject cylinder;
	public GameObject BG;



	public Material slideMaterial;
	public Material cylinderMaterial;
	public Material cylinderMaterial2;
	public Material debrisMaterial;

	public Camera mycamera;

	/// <summary>
	/// Active cylinder textures indexed by colorset; TextureInitialize fills slots 0 to 5 from one
	/// texturearray entry, so this array needs at least six slots.
	/// </summary>
	public Texture[] textures;
	public Texture[] testtextures;

	/// <summary>
	/// Serializable so Unity stores and shows the nested texture arrays held in texturearray.
	/// </summary>
	[System.Serializable]
	public class TextureList
	{
		public Texture[] mytextures;
	}


    public TextureList[] texturearray;
	/// <summary>
	/// Parallel palettes indexed by colorset (0 to 5); each entry is an eight-digit RRGGBBAA hex
	/// string read by hexToColor, so each array needs six entries.
	/// </summary>
	public string[] slidecolor;
	public string[] bgcolor;
    public string[] bgcolor_night;
    public string[] debriscolor;
	public string[] startercolor;
	public string[] texturecolor;
	/// <summary>
	/// prebgcolor and preprebgcolor hold the sets picked by the last two initialize calls;
	/// lastcolor is the current set and prelastcolor the one before the last transition, or -1
	/// after initialize.
	/// </summary>
	public int prebgcolor;
	public int preprebgcolor;
	public int prelastcolor;
	public int lastcolor;
	public int colorset;

	void Start()
	{
	}



	public void TextureInitialize(int textureid)
	{
		// Copies six textures, one per colorset, so the chosen entry needs at least six textures
		// and textureid must index texturearray.
		for (int i = 0; i < 6; i++)
		{
			textures[i] = texturearray[textureid].mytextures[i];
		}


	}


	public void ColorTransition()
	{
	    // 0 selects the night background, 1 the day one; the integer Random.Range excludes its
	    // upper bound.
	    int daynight = Random.Range(0, 2);

        // The cycle 0→1→5→3→4→2→0 visits all six sets, e.g. lastcolor 3 gives colorset 4; any
        // other lastcolor leaves colorset unchanged.
        if (lastcolor == 0)
        {
            colorset = 1;
        }
        else if (lastcolor == 1)
        {
            colorset = 5;
        }
        else if (lastcolor == 5)
        {
            colorset = 3;
        }
        else if (lastcolor == 3)
        {
            colorset = 4;
        }
        else if (lastcolor == 2)
        {
            colorset = 0;
        }
        else if (lastcolor == 4)
        {
            colorset = 2;
        }

        prelastcolor = lastcolor;
        lastcolor = colorset;

        // Stops fades from an earlier call so two coroutines never drive the same property at
        // once.
        StopAllCoroutines();
		float time = 1.3f;
		StartCoroutine(ColorTo(slideMaterial, "_FrontColor", ColorManager.hexToColor(slidecolor[colorset]), time));
		StartCoroutine(ColorTo(slideMaterial, "_RightColor", ColorManager.hexToColor(slidecolor[colorset]), time));
		StartCoroutine(ColorTo(slideMaterial, "_RimColor", ColorManager.hexToColor(slidecolor[colorset]), time));
        StartCoroutine(ColorTo(debrisMaterial, "_Color", ColorManager.hexToColor(debriscolor[colorset]), time));


        // Only the camera background fades here, toward the night or day colour.
        if (daynight == 0)
        {
            StartCoroutine(CamColorTo("_Color", ColorManager.hexToColor(bgcolor_night[colorset]), time));
            
        }
        else
        {
            StartCoroutine(CamColorTo("_Color", ColorManager.hexToColor(bgcolor[colorset]), time));
        }

        // The new texture goes into _Texture2 while TextureTo ramps _Blend from 0 to 1; at 1.8 s
        // (1.3 + 0.5) reset_shader moves it into _MainTex and sets _Blend back to 0, ready for the
        // next transition.
        cylinderMaterial.SetTexture("_Texture2", textures[colorset]);		
		StartCoroutine(TextureTo(time));
		Invoke("reset_shader", time + 0.5f);
    }

	public void reset_shader()
	{
		cylinderMaterial.SetFloat("_Blend", 0);
		cylinderMaterial.SetTexture("_MainTex", textures[colorset]);
    }

	public void ColorInitialize()
	{
        int daynight = Random.Range(0, 2);

        // Rerolls until colorset differs from the last two picks and the current set; at most
        // three of six values are excluded, so the loop ends. E.g. history 2 and 4 with current 4
        // leaves 0, 1, 3 or 5.
        while (prebgcolor == colorset || preprebgcolor == colorset || lastcolor == colorset)
        {
            colorset = Random.Range(0, 6);
        }
        preprebgcolor = prebgcolor;

        prebgcolor = colorset;

        lastcolor = colorset;

        // -1 marks that no transition has happened since this initialize.
        prelastcolor = -1;


		// The top colour is the same for every palette.
		slideMaterial.SetColor("_TopColor", ColorManager.hexToColor("FAFFCEFF"));
		slideMaterial.SetColor("_FrontColor", ColorManager.hexToColor(slidecolor[colorset]));
		slideMaterial.SetColor("_RightColor", ColorManager.hexToColor(slidecolor[colorset]));
		slideMaterial.SetColor("_RimColor", ColorManager.hexToColor(slidecolor[colorset]));

        if (daynight == 0)
        {
            mycamera.backgroundColor = ColorManager.hexToColor(bgcolor_night[colorset]);
            BG.GetComponent<Image>().color = ColorManager.hexToColor(bgcolor_night[colorset]);
        }
        else
        {
            mycamera.backgroundColor = ColorManager.hexToColor(bgcolor[colorset]);
            BG.GetComponent<Image>().color = ColorManager.hexToColor(bgcolor[colorset]);
        }
        


        debrisMaterial.SetColor("_Color", ColorManager.hexToColor(debriscolor[colorset]));


		// Sets the base texture directly with _Blend at 0, so no blend is shown.
		cylinderMaterial.SetTexture("_MainTex", textures[colorset]);
		cylinderMaterial.SetFloat("_Blend", 0);
	}

	/// <summary>
	/// Fades one material colour from its value at the start to toColor over inTime seconds, one
	/// step per frame. t is clamped to exactly 1.0, so the exact comparison ends the loop; at 60
	/// fps with inTime 1.3, t rises by about 0.0128 per frame and ends after about 78 frames.
	/// </summary>
	IEnumerator ColorTo(Material mat, string colorName, Color toColor, float inTime)
	{
		float t = 0.0f;
		Color fromColor = mat.GetColor(colorName);
		while (t != 1.0f)
		{
			t += Time.deltaTime / inTime;
			if (t > 1.0f) t = 1.0f;
			mat.SetColor(colorName, Color.Lerp(fromColor, toColor, t));
			yield return null;
		}
	}

	/// <summary>
	/// Ramps _Blend from 0 to 1 over inTime seconds, using the same clamped per-frame step as
	/// ColorTo.
	/// </summary>
	IEnumerator TextureTo(float inTime)
	{
		float t = 0.0f;
		while (t != 1.0f)
		{
			t += Time.deltaTime / inTime;
			if (t > 1.0f) t = 1.0f;
			cylinderMaterial.SetFloat("_Blend", t);
			yield return null;
		}
	}



	/// <summary>
	/// Starts from the camera's current background, so an interrupted fade continues from wherever
	/// it stopped.
	/// </summary>
	IEnumerator CamColorTo(string colorName, Color toColor, float inTime)
	{
		float t = 0.0f;
		Color fromColor = mycamera.backgroundColor;
		while (t != 1.0f)
		{
			t += Time.deltaTime / inTime;
			if (t > 1.0f) t = 1.0f;
			mycamera.backgroundColor = Color.Lerp(fromColor, toColor, t);
			yield return null;
		}
	}

    /// <summary>
    /// Strips any 0x or # and reads four two-digit hex bytes as R, G, B, A. For example,
    /// "#FF8000FF" gives Color32(255, 128, 0, 255), which is returned as a Color. Fewer than eight
    /// digits make Substring throw, and non-hex digits make byte.Parse throw.
    /// </summary>
    public static Color hexToColor(string hex)
    {
        hex = hex.Replace("0x", "");
        hex = hex.Replace("#", "");
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        byte a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
        Color32 c = new Color32(r, g, b, a);
        return c;
    }

    /// <summary>
    /// Same steps as ColorInitialize, except the camera and BG always get the day bgcolor.
    /// </summary>
    public void ColorInitializeex()
    {
        while (prebgcolor == colorset || preprebgcolor == colorset || lastcolor == colorset)
        {
            colorset = Random.Range(0, 6);
        }
        preprebgcolor = prebgcolor;

        prebgcolor = colorset;

        lastcolor = colorset;

        prelastcolor = -1;


        slideMaterial.SetColor("_TopColor", ColorManager.hexToColor("FAFFCEFF"));
        slideMaterial.SetColor("_FrontColor", ColorManager.hexToColor(slidecolor[colorset]));
        slideMaterial.SetColor("_RightColor", ColorManager.hexToColor(slidecolor[colorset]));
        slideMaterial.SetColor("_RimColor", ColorManager.hexToColor(slidecolor[colorset]));

        mycamera.backgroundColor = ColorManager.hexToColor(bgcolor[colorset]);

        debrisMaterial.SetColor("_Color", ColorManager.hexToColor(debriscolor[colorset]));





        
        BG.GetComponent<Image>().color = ColorManager.hexToColor(bgcolor[colorset]);




        cylinderMaterial.SetTexture("_MainTex", textures[colorset]);
        cylinderMaterial.SetFloat("_Blend", 0);
    }


    /// <summary>
    /// Same steps as ColorTransition, except the camera always fades to the day bgcolor.
    /// </summary>
    public void ColorTransitionex()
    {
        if (lastcolor == 0)
        {
            colorset = 1;
        }
        else if (lastcolor == 1)
        {
            colorset = 5;
        }
        else if (lastcolor == 5)
        {
            colorset = 3;
        }
        else if (lastcolor == 3)
        {
            colorset = 4;
        }
        else if (lastcolor == 2)
        {
            colorset = 0;
        }
        else if (lastcolor == 4)
        {
            colorset = 2;
        }

        prelastcolor = lastcolor;
        lastcolor = colorset;

        StopAllCoroutines();
        float time = 1.3f;
        StartCoroutine(ColorTo(slideMaterial, "_FrontColor", ColorManager.hexToColor(slidecolor[colorset]), time));
        StartCoroutine(ColorTo(slideMaterial, "_RightColor", ColorManager.hexToColor(slidecolor[colorset]), time));
        StartCoroutine(ColorTo(slideMaterial, "_RimColor", ColorManager.hexToColor(slidecolor[colorset]), time));
        StartCoroutine(ColorTo(debrisMaterial, "_Color", ColorManager.hexToColor(debriscolor[colorset]), time));


        

        StartCoroutine(CamColorTo("_Color", ColorManager.hexToColor(bgcolor[colorset]), time));
        

        cylinderMaterial.SetTexture("_Texture2", textures[colorset]);
        StartCoroutine(TextureTo(time));
        Invoke("reset_shader", time + 0.5f);
    }
}
