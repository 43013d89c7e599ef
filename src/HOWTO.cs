/*
 * Runs a scripted tutorial in which the player taps cubes in a fixed order. The integer condition
 * is the step counter. Each step method tags the next cube "CUBE", fires its "go" animation
 * trigger, shows a finger hint and sets condition. Update acts on a click only when the raycast
 * hits a "CUBE"-tagged collider, and it picks its branch by condition. Each branch destroys the
 * cube and schedules the next step with Invoke, so the tutorial is a chain of timed callbacks.
 * finisher sets condition to -5, after which any click stores firstp as 15 and loads the GAME
 * scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class HOWTO : MonoBehaviour
{

	public Transform[] cubesPrefabs3d;
	public GameObject[] cubes3dstart;
	public GameObject[] cubes3d;

	public Renderer[] rend;
	public CUBEVALUES[]cubev;
	public GameObject boom;
	public GameObject Start_Point;
	public bool is_deleting;
	public bool is_detected;
	public bool is_start;
	public bool time_is_up;
	public bool is_gameover;
	public bool is_tabbed;
	public bool in_tabbed;
	public bool in_check;
	public bool is_flick;
	public int detected_top;
	public int detected_bottom;
	public int color_number;
	public int stack_size;
	public int deleted_stack_size;
	/// <summary>
	/// Tutorial step. It is -1 before starter runs. Values 0, 1, 2 and 4 select a tap branch in
	/// Update, cube7__ sets 3, and -5 means finished and waiting for a click.
	/// </summary>
	public int condition;

	private Hashtable ht;
	public GameObject GAMEOVERBG;
	public GameObject GAMEOVERBG_OVERLAYS;
	public GameObject SCOREBOX;
	public GameObject newBoom;

	public GameObject boom2;

	public GameObject cube1;
	public GameObject cube2;
	public GameObject cube3;
	public GameObject cube4;
	public GameObject cube5;
	public GameObject cube6;
	public GameObject cube7;
	public GameObject cube8;
	public GameObject cube9;
	public GameObject cube10;
	public GameObject cube11;
	public GameObject cube12;
	public GameObject cube13;
	public GameObject cube14;

	public GameObject finger;
	public GameObject finger2;

    public GameObject t1;
    public GameObject t2;
    public GameObject t3;
    public GameObject t4;
    public GameObject t5;

	public AudioSource bottom;
	public AudioSource top;
	public AudioSource point;
	public AudioSource jackpot;
    public AudioSource cheers;

	Animator myanimatorBG;
	Animator myanimatorSCORE;

	public Color colorStart = Color.white;
	public Color colorEnd = Color.red;
	public Text scoreText;
	public Text highscoreText;
	public Text endscoreText;
	int score = 0;
	public int highscore = 0;
	/// <summary>
	/// flick and flick2 alternate renderers between material1 and material2; flick2 first
	/// overwrites material2 with material3, and that change lasts for the rest of this component's
	/// life.
	/// </summary>
	public Material material1;
	public Material material2;
	public Material material3;
	public Renderer renderera;
	public Renderer rendererb;
	public Renderer rendererc;

	/// <summary>
	/// Read from the PlayerPrefs key "firstp" (0 if it was never saved) and set to 15 once the
	/// tutorial ends.
	/// </summary>
	public int firstp = 0;


	void Start ()
	{
		firstp = PlayerPrefs.GetInt ("firstp");
		stack_size = 8;


		condition = -1;
		// starter runs after one second; until then condition is -1, which matches no tap branch,
		// so early clicks do nothing.
		Invoke ("starter", 1f);


	}

	void Update ()
	{

		// The finish check runs before the raycast; LoadLevel does not end this frame's Update,
		// but no raycast branch matches -5.
		if (Input.GetMouseButtonDown (0)) {
            if (condition == (-5))
            {
                firstp = 15;
                PlayerPrefs.SetInt("firstp", firstp);
                PlayerPrefs.Save();
                Application.LoadLevel("GAME");
            }

		

			// Only colliders tagged "CUBE" react, and each step method tags just its own cube, so
			// clicks elsewhere are ignored.
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {
				if (hit.collider.tag == "CUBE") {

                    // No branch changes condition, so at most one runs per tap; the next value
                    // arrives only when the delayed step method runs.
                    if (condition == 4)
                    {
                        Destroy(hit.transform.gameObject);
                        jackpot.Play();
                        cheers.Play();
                        finger2.SetActive(false);
                        newBoom = Instantiate(boom2, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        newBoom.transform.position = new Vector3(0, 3, 0);

                        // Last tap of the second sequence: finisher follows 0.4 s later and sets
                        // condition to -5.
                        Invoke("finisher", .4f);
                    }

                    if (condition == 2)
                    {
                        Debug.Log("cube 3 yoket!!");
                        Destroy(hit.transform.gameObject);
                        Invoke("bottomplay", .35f);

                        finger.SetActive(false);
                        newBoom = Instantiate(boom, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        newBoom.transform.position = new Vector3(0, 4, 0);
                        // Step-2 timing: the bottom sound plays at 0.35 s and cube6_ runs at 0.7
                        // s; flick then waits six times 0.06 s (0.36 s), so delete_cube removes
                        // the three cubes about 1.06 s after the tap.
                        Invoke("cube6_", 0.7f);


                    }



                    if (condition == 1)
                    {
                        Debug.Log("cube 2 yoket!!");
                        Destroy(hit.transform.gameObject);
                        Invoke("bottomplay", .35f);

                        finger.SetActive(false);
                        newBoom = Instantiate(boom, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        newBoom.transform.position = new Vector3(0, 4, 0);
                        // Step 1 also swaps t1 for t2; numbers later deactivates t2.
                        t1.SetActive(false);
                        t2.SetActive(true);
                        Invoke("cube5_", 0.7f);
                    }

                    if (condition == 0)
                    {
                        Destroy(hit.transform.gameObject);
                        Invoke("bottomplay", .35f);
                        newBoom = Instantiate(boom, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        newBoom.transform.position = new Vector3(0, 4, 0);

                        finger.SetActive(false);
                        // Leads to cube2_ at 0.7 s, which brings in cube3 and makes cube2 tappable
                        // a second later.
                        Invoke("cube2_", 0.7f);

					
                    }

					
				}
			}
		}

	}

    /// <summary>
    /// Opens step 0: tags cube1 so taps on it register, fires its "go" trigger and shows the finger
    /// hint.
    /// </summary>
    public void starter()
    {
        cube1.tag = "CUBE";
        Animator cubeAnimator = cube1.GetComponent<Animator>();
        cubeAnimator.SetTrigger("go");
        finger.SetActive(true);
        condition = 0;
    }

	void topplay ()
	{
		top.Play ();
	}

	void bottomplay ()
	{
		bottom.Play ();
	}





	/// <summary>
	/// First half of a two-stage step: activates cube3 at once, plays the top sound at 0.4 s and
	/// calls cube2__ at 1 s. Invoke and StartCoroutine find methods by string name, so renaming a
	/// step method breaks the chain without a compile error.
	/// </summary>
	public void cube2_ ()
	{
		cube3.SetActive (true);
		Invoke ("topplay", .4f);
		Invoke ("cube2__", 1);
	}

	/// <summary>
	/// Makes cube2 the tappable cube and sets step 1.
	/// </summary>
	public void cube2__ ()
	{
		cube3.SetActive (true);
		cube2.tag = "CUBE";
		Animator cubeAnimator = cube2.GetComponent<Animator> ();
		cubeAnimator.SetTrigger ("go");
		finger.SetActive (true);
		condition = 1;
	}

	/// <summary>
	/// Same two-stage pattern as cube2_: cube4 appears, top sound at 0.4 s, then cube5__ at 1 s
	/// sets step 2.
	/// </summary>
	public void cube5_ ()
	{
		cube4.SetActive (true);
		Invoke ("topplay", .4f);
		Invoke ("cube5__", 1);
	}

	public void cube5__ ()
	{
		cube5.tag = "CUBE";
		Animator cubeAnimator = cube5.GetComponent<Animator> ();
		cubeAnimator.SetTrigger ("go");
		finger.SetActive (true);
		condition = 2;
	}

	/// <summary>
	/// Plays the point sound while flick flashes cube3, cube4 and cube6 and then calls delete_cube.
	/// </summary>
	public void cube6_ ()
	{
		StartCoroutine ("flick");
		point.Play ();
	}
	/// <summary>
	/// Counterpart of cube6_ for cube7, cube12 and cube13; its coroutine ends in delete_cube2 and
	/// leads to step 4.
	/// </summary>
	public void cube8_ ()
	{
		StartCoroutine ("flick2");
		point.Play ();
	}

	/// <summary>
	/// Makes cube11 tappable and sets condition to 3; Update has no tap branch for 3, so clicks do
	/// nothing while it holds.
	/// </summary>
	public void cube7__ ()
	{
        cube11.tag = "CUBE";
        Animator cubeAnimator = cube11.GetComponent<Animator>();
        cubeAnimator.SetTrigger("go");
        finger.SetActive(true);
        condition = 3;
	}

	/// <summary>
	/// Saves highscore before reloading GAME, so the value survives the scene load.
	/// </summary>
	public void restart ()
	{


        PlayerPrefs.SetInt ("highscore", highscore);
        PlayerPrefs.Save ();
        Application.LoadLevel ("GAME");
	}

	/// <summary>
	/// Sets world gravity to 10 units per second squared straight down and marks the game as
	/// started.
	/// </summary>
	public void start_game ()
	{
		Physics.gravity = new Vector3 (0, -10.0F, 0);

		is_start = true;

	}

	/// <summary>
	/// Three on/off cycles: six material swaps on cube3, cube4 and cube6, each held for 0.06 s,
	/// ending on material2 before delete_cube destroys them.
	/// </summary>
	IEnumerator flick ()
	{
        renderera = cube3.GetComponent<Renderer>();
        renderera.material = material1;
        rendererb = cube4.GetComponent<Renderer>();
        rendererb.material = material1;
        rendererc = cube6.GetComponent<Renderer>();
        rendererc.material = material1;
        yield return new WaitForSeconds(0.060f);

        renderera = cube3.GetComponent<Renderer>();
        renderera.material = material2;
        rendererb = cube4.GetComponent<Renderer>();
        rendererb.material = material2;
        rendererc = cube6.GetComponent<Renderer>();
        rendererc.material = material2;
        yield return new WaitForSeconds(0.060f);

        renderera = cube3.GetComponent<Renderer>();
        renderera.material = material1;
        rendererb = cube4.GetComponent<Renderer>();
        rendererb.material = material1;
        rendererc = cube6.GetComponent<Renderer>();
        rendererc.material = material1;
        yield return new WaitForSeconds(0.060f);

        renderera = cube3.GetComponent<Renderer>();
        renderera.material = material2;
        rendererb = cube4.GetComponent<Renderer>();
        rendererb.material = material2;
        rendererc = cube6.GetComponent<Renderer>();
        rendererc.material = material2;
        yield return new WaitForSeconds(0.060f);

        renderera = cube3.GetComponent<Renderer>();
        renderera.material = material1;
        rendererb = cube4.GetComponent<Renderer>();
        rendererb.material = material1;
        rendererc = cube6.GetComponent<Renderer>();
        rendererc.material = material1;
        yield return new WaitForSeconds(0.060f);

        renderera = cube3.GetComponent<Renderer>();
        renderera.material = material2;
        rendererb = cube4.GetComponent<Renderer>();
        rendererb.material = material2;
        rendererc = cube6.GetComponent<Renderer>();
        rendererc.material = material2;
        yield return new WaitForSeconds(0.060f);
        delete_cube();




	}

	IEnumerator flick2 ()
	{  
        // Overwrites the shared material2 field, so this flash alternates material1 with
        // material3, and any later flick would use material3 too.
        material2 = material3;
        renderera = cube7.GetComponent<Renderer>();
        renderera.material = material1;
        rendererb = cube12.GetComponent<Renderer>();
        rendererb.material = material1;
        rendererc = cube13.GetComponent<Renderer>();
        rendererc.material = material1;
        yield return new WaitForSeconds(0.060f);

        renderera = cube7.GetComponent<Renderer>();
        renderera.material = material2;
        rendererb = cube12.GetComponent<Renderer>();
        rendererb.material = material2;
        rendererc = cube13.GetComponent<Renderer>();
        rendererc.material = material2;
        yield return new WaitForSeconds(0.060f);

        renderera = cube7.GetComponent<Renderer>();
        renderera.material = material1;
        rendererb = cube12.GetComponent<Renderer>();
        rendererb.material = material1;
        rendererc = cube13.GetComponent<Renderer>();
        rendererc.material = material1;
        yield return new WaitForSeconds(0.060f);

        renderera = cube7.GetComponent<Renderer>();
        renderera.material = material2;
        rendererb = cube12.GetComponent<Renderer>();
        rendererb.material = material2;
        rendererc = cube13.GetComponent<Renderer>();
        rendererc.material = material2;
        yield return new WaitForSeconds(0.060f);

        renderera = cube7.GetComponent<Renderer>();
        renderera.material = material1;
        rendererb = cube12.GetComponent<Renderer>();
        rendererb.material = material1;
        rendererc = cube13.GetComponent<Renderer>();
        rendererc.material = material1;
        yield return new WaitForSeconds(0.060f);

        renderera = cube7.GetComponent<Renderer>();
        renderera.material = material2;
        rendererb = cube12.GetComponent<Renderer>();
        rendererb.material = material2;
        rendererc = cube13.GetComponent<Renderer>();
        rendererc.material = material2;
        yield return new WaitForSeconds(0.060f);
        delete_cube2();
	}

	/// <summary>
	/// Removes the three flashed cubes, reveals cube7 with a burst at height 3.2 and calls numbers
	/// at 0.7 s, which finishes the first sequence.
	/// </summary>
	public void delete_cube ()
	{
        Destroy(cube3.gameObject);
        Destroy(cube4.gameObject);
        Destroy(cube6.gameObject);

		cube7.SetActive (true);
		Invoke ("topplay", .4f);
		newBoom = Instantiate (boom, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
		newBoom.transform.position = new Vector3 (0, 3.2f, 0);

        Invoke("numbers", .7f);
		


	}
    /// <summary>
    /// Clears the second sequence: destroys cube7, cube12 and cube13, reveals cube14, swaps t4 for
    /// t5 and calls numbers2 after 1 s.
    /// </summary>
    public void delete_cube2()
    {
        Destroy(cube7.gameObject);
        Destroy(cube12.gameObject);
        Destroy(cube13.gameObject);

        cube14.SetActive(true);
        Invoke("topplay", .4f);
        newBoom = Instantiate(boom, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        newBoom.transform.position = new Vector3(0, 3.2f, 0);
        t4.SetActive(false);
        t5.SetActive(true);
        Invoke("numbers2", 1f);
    }
    /// <summary>
    /// Opens step 4, with cube14 as the tappable cube and finger2 as the hint.
    /// </summary>
    public void numbers2()
    {
        cube14.tag = "CUBE";
        Animator cubeAnimator = cube14.GetComponent<Animator>();
        cubeAnimator.SetTrigger("go");
        finger2.SetActive(true);
        condition = 4;

    }

	/// <summary>
	/// Hides t2, shows t5 and calls finisher 0.5 s later, which is about 2.26 s after the step-2
	/// tap.
	/// </summary>
	public void numbers ()
	{
		t2.SetActive (false);
        t5.SetActive(true);

		Invoke ("finisher", .5f);

	}

	/// <summary>
	/// Shared ending: plays cheers, spawns boom2 at height 5.2, shows t3 and sets condition to -5,
	/// so the next click saves progress and loads GAME.
	/// </summary>
	public void finisher ()
	{
        cheers.Play();
		newBoom = Instantiate (boom2, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
		newBoom.transform.position = new Vector3 (0, 5.2f, 0);
		t3.SetActive (true);

        condition = (-5);
	}




}
