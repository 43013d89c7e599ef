/*
 * Runs a color-stacking tower game: a cube slides back and forth above the tower, changing color
 * on each pass, and a tap drops it on top. After the drop, addnewcubetostack looks for three or
 * four equal colors in a row. A match plays a blinking flick, scores a point and neutralizes the
 * top colors through delete_cube; no match just compacts the cube array. Both paths end in
 * create_cube2, which spawns the next slider and reopens taps. Update ends the game when any cube
 * above the bottom row reports touching the floor.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GAMEPLAY : MonoBehaviour {

	public Transform[] cubesPrefabs3d;
	public Transform[] boomsPrefabs3d;
	public GameObject[] cubes3dstart;
	/// <summary>
	/// Tower rows by index: rows stack_bottom..stack_size hold the tower, and slot stack_size+1
	/// holds the cube that is sliding or falling.
	/// </summary>
	public GameObject[] cubes3d;
	/// <summary>
	/// rend and cubev are refilled from cubes3d in addnewcubetostack, so their indexes match tower
	/// rows only as of that call.
	/// </summary>
	public Renderer[] rend;
	public Material[] materials;
	public CUBEVALUES[] cubev;
	public AudioSource[] gemsounds;
	public GameObject boom;

	public GameObject finger;

	public GameObject Start_Point;

	/// <summary>
	/// is_deleting blocks taps from a tap until create_cube2 runs, and is_flick stays true while a
	/// match is blinking.
	/// </summary>
	public bool is_deleting, is_detected, is_start, time_is_up, is_gameover, is_tabbed, in_tabbed, in_check, is_flick,clicked_ready,clicked_ready2;
	public int detected_top;
	public int detected_bottom;
	public int color_number;
	public int stack_size;
	public int detected_color;
	public int deleted_stack_size;

	public int cam_previous;
	public int new_base;
	public int topcolor;
	public int lastcube;
	public int prelastcube;

	/// <summary>
	/// Row count the tower is cut back to after each drop; stack_size returns to this value on
	/// every compaction.
	/// </summary>
	public int camstatic;

	public bool is_firstblock;
	public int mlastcube;
	/// <summary>
	/// Last two colors, as material indexes 0 to 3, shown by the slider; the recoloring avoids
	/// both.
	/// </summary>
	public int mprelastcube;

	public bool newcube_move;

	public int stack_bottom;
	public int stack_top;

	public int soundtemp;

	public float slide_speed;
	public float slide_amount;
	/// <summary>
	/// Total shrink applied to the x and z scale of each new cube; it grows by scale_amount_starter
	/// on every mismatched drop.
	/// </summary>
	public float scale_amount;
	public float scale_amount_starter;

	public float drop_point;
	public float cube_height;

	private Hashtable ht;

	public GameObject floor;

	public Color colorStart = Color.white;
	public Color colorEnd = Color.red;

	public GameObject taptoplay;

	public GameObject GAMEOVERBG;
	public GameObject GAMEOVERBG_OVERLAYS;
	public GameObject SCOREBOX;
	public GameObject newBoom;
	private GameObject baseCube;
	public AudioSource opening,bottom,top,point,over,jackpot,success,cheers,click1,click2;
	public Text scoreText;
	public Text highscoreText;
	public Text endscoreText;
	private int score;
	public int highscore;
	public Text bonusText;

	public Material material1;
	public Material material2;

	private Animator myanimatorBG;
	private Animator myanimatorSCORE;
	private Animator myanimatorBONUS;

	// Use this for initialization
	void Start () {
		Application.targetFrameRate=60;

		Physics.gravity = new Vector3(0,-10,0);
		// Starting true ignores taps until the first create_cube2 call, 1.2 s after start_game.
		is_deleting = true;
		is_detected = false;
		is_start = false;
		time_is_up = false;
		is_gameover = false;
		is_tabbed = false;
		in_tabbed = false;
		in_check = false;
		is_flick = false;
		clicked_ready=false;
		clicked_ready2=true;
		is_firstblock=true;
		drop_point = 8.5f;
		cube_height = 1f;
		stack_size = 5;
		stack_bottom = 0;
		stack_top = stack_size;

		cam_previous = 0;

		camstatic = stack_size;

		soundtemp=0;

		topcolor=-1;


		slide_speed = 0.5f;
		slide_amount = 1.4f;

		scale_amount = 0f;
		scale_amount_starter = 0.05f;

		myanimatorBG = GAMEOVERBG.GetComponent<Animator>();
		myanimatorBONUS = bonusText.GetComponent<Animator>();
		myanimatorSCORE = SCOREBOX.GetComponent<Animator>();

		scoreText.text="0X";
		endscoreText.text="0";
		score=0;
		// GetInt gives 0 when nothing is stored; delete_cube writes new bests and restart saves
		// them.
		highscore=PlayerPrefs.GetInt("highscore");
		highscoreText.text="BEST "+highscore.ToString();

		start_game ();
	}
	
	// Update is called once per frame
	void Update () {

		// clicked_ready2 latches, so the finger hint is destroyed only on the first tap.
		if(clicked_ready & clicked_ready2){
			clicked_ready2=false;
			Destroy(finger);
		}

		if (!is_gameover && is_start && !is_tabbed) {
			// With stack_bottom 0 the scan starts at row 1, skipping the bottom row, which rests
			// on the floor; the falling slot stack_size+1 is not checked.
			int temp=stack_bottom+1;
			if(stack_bottom!=0)
				temp--;

			for (int i = temp; i < stack_size + 1; i++) {
				CUBEVALUES cv = cubes3d [i].GetComponent<CUBEVALUES> ();
				if(cv.rownum!=stack_bottom && cv.hit_floor){
					is_gameover = true;

					iTween.Stop();
					Debug.Log("GameOver!!!!!!!! " + cv.rownum + ". küp yere çarptı");
					StartCoroutine("gameover");
					break;
				}
			}
		}

		// A tap counts only while a cube is sliding, no flick is running and the game is not over.
		if (Input.GetMouseButtonDown (0) && !is_gameover && !is_deleting && !is_flick) {
			clicked_ready=true;
			StopCoroutine ("time_counter");
			taptoplay.SetActive(false);
			is_deleting = true;


			if(soundtemp==0)
			{
				click1.Play();
				soundtemp=1;
			}else
			{
				click2.Play();
				soundtemp=0;
			}

			Invoke("bottomplay",0.59f);

			// Gravity lets physics drop the slider; clearing newcube_move stops move_cubel and
			// move_cuber from scheduling more passes.
			Rigidbody rb = cubes3d [stack_size+1].GetComponent<Rigidbody> ();
			rb.useGravity=true;
			newcube_move=false;
			
			iTween.Stop();

			prelastcube = lastcube;
			lastcube = mlastcube;

			CUBEVALUES cv = cubes3d [stack_size].GetComponent<CUBEVALUES>();
			CUBEVALUES cv2 = cubes3d [stack_size+1].GetComponent<CUBEVALUES>();
			Debug.Log("cv " + cv.cubecolor + " cv2: " + cv2.cubecolor);
			// Rows neutralized by delete_cube have negative cubecolor, so the first drop after a
			// match never shrinks. Example: scale_amount 0.05 becomes 0.10, this cube shrinks by
			// another 0.05, and the next one spawns 0.10 narrower.
			if (cv.cubecolor >= 0 && cv.cubecolor != cv2.cubecolor && !is_firstblock) {

				scale_amount = scale_amount + scale_amount_starter;


				ht = new Hashtable();
				ht.Add("id5", "drop"); 
				ht.Add("z", cubes3d[stack_size+1].transform.localScale.z -scale_amount_starter); 
				ht.Add("x", cubes3d[stack_size+1].transform.localScale.x -scale_amount_starter); 
				ht.Add("time", 0.1f);
				ht.Add("easetype", iTween.EaseType.linear); 
				iTween.ScaleTo(cubes3d [stack_size+1], ht);
			}
			is_firstblock = false;

			// The dropped cube becomes the new top row; the match check runs 0.7 s later, after
			// the cube has had that long to fall.
			stack_size = stack_size + 1;
			drop_point = drop_point + cube_height;
			Invoke("addnewcubetostack",0.7f);

			StartCoroutine ("time_counter");
			Debug.Log ("create git!!!");
		}



	}


	/// <summary>
	/// Saves the best score and reloads the scene "GAME", which resets all state through Start.
	/// </summary>
	public void restart () { 
		PlayerPrefs.SetInt("highscore",highscore);
		PlayerPrefs.Save();
		Application.LoadLevel("GAME");
	}

	public void start_game () { 
		// With stack_size 5, six cubes are placed at y = 2, 4, … 12, and no prefab repeats within
		// three consecutive rows.
		lastcube = -1;
		prelastcube = -1;
		int old = -1;

		for (int i = stack_bottom; i < stack_size + 1; i++) {

			// On the first pass old is -1 and equals lastcube, forcing a draw; later, old still
			// holds the previous pick, so each row draws again.
			while (lastcube == old || prelastcube == old) {
				old = Random.Range (0, 4);
			}

			prelastcube = lastcube;
			lastcube = old;
			var newcube = Instantiate (cubesPrefabs3d [old].gameObject, new Vector3 (0f, 0f, 0f), Quaternion.identity) as GameObject;
			newcube.transform.position = new Vector3 (0f,  (i + 1) *2* cube_height, 0f);
			CUBEVALUES cv = newcube.GetComponent<CUBEVALUES> ();
			cv.rownum = i;

			newcube.transform.rotation = Quaternion.Euler (0, 35, 0);


			cubes3d [i] = newcube;
		}

		is_start = true;
		Invoke ("openingplay", 0.3f);
		Invoke ("create_cube2", 1.2f);
	}


	public void tap_to_play () { 
		taptoplay.SetActive(true);
	}

	public void deleting_over () { 
		is_deleting = false;
	}

	/// <summary>
	/// Shows the game-over panels and slides the overlay to half the screen height; Screen.height/2
	/// is integer division.
	/// </summary>
	IEnumerator gameover(){

		myanimatorBG.SetTrigger("in");
		myanimatorSCORE.SetTrigger("in");

		ht = new Hashtable();
		ht.Add("id", "jumper"); 
		ht.Add("y", Screen.height/2); 
		ht.Add("time", 0.25f);
		ht.Add("easetype", iTween.EaseType.linear); 
		iTween.MoveTo(GAMEOVERBG_OVERLAYS, ht);


		over.Play();
		
		yield return new WaitForSeconds(3);
	}

	/// <summary>
	/// Sets time_is_up after 2.2 s unless stopped first; taps and match detection stop it.
	/// </summary>
	IEnumerator time_counter(){
		yield return new WaitForSeconds(2.2f);
		time_is_up = true;
	}

	/// <summary>
	/// Match animation: straightens the tower, plays the gem sound, then alternates material1 and
	/// the run's own material six times, 0.06 s apart, before delete_cube scores the match.
	/// </summary>
	IEnumerator flick(){
		yield return new WaitForSeconds(1f);
		if(!is_gameover){
			
			
			if(!is_gameover){
				
				correct_tower();
			}
			yield return new WaitForSeconds(0.2f);
			Debug.Log ("flick başladı!!!");
			
			
			
			// Bottom row of the run: detected_top 5 with color_number 3 gives rows 3, 4 and 5.
			detected_bottom = detected_top - color_number + 1;
			material2 = rend[detected_bottom].material;
			
			
			if(!is_gameover){
				
				
				// The slider sets cubecolor from 1 to 4, so this picks gem sound 0 to 3.
				gemsounds[detected_color-1].Play();

				
			}
			
			
			// Each loop moves detected_bottom up through the run, so it is recomputed before every
			// pass; with stack_bottom 0 each loop runs color_number times.
			for (int i = stack_bottom+1; i <= color_number; i++) { 
				rend [detected_bottom].material = material1;
				detected_bottom = detected_bottom + 1;
			}
			
			
			
			yield return new WaitForSeconds(0.06f);
			
			
			detected_bottom = detected_top - color_number + 1;
			for (int i = stack_bottom+1; i <= color_number; i++) { 
				rend [detected_bottom].material = material2;
				detected_bottom = detected_bottom + 1;
			}
			
			yield return new WaitForSeconds(0.06f);
			
			detected_bottom = detected_top - color_number + 1;
			for (int i = 1; i <= color_number; i++) { 
				rend [detected_bottom].material = material1;
				detected_bottom = detected_bottom + 1;
			}
			
			
			
			yield return new WaitForSeconds(0.06f);
			
			detected_bottom = detected_top - color_number + 1;
			for (int i = stack_bottom+1; i <= color_number; i++) { 
				rend [detected_bottom].material = material2;
				detected_bottom = detected_bottom + 1;
			}
			
			
			
			yield return new WaitForSeconds(0.06f);
			
			
			detected_bottom = detected_top - color_number + 1;
			for (int i = stack_bottom+1; i <= color_number; i++) { 
				rend [detected_bottom].material = material1;
				detected_bottom = detected_bottom + 1;
			}
			
			
			yield return new WaitForSeconds(0.06f);
			
			
			detected_bottom = detected_top - color_number + 1;
			for (int i = stack_bottom+1; i <= color_number; i++) { 
				rend [detected_bottom].material = material2;
				detected_bottom = detected_bottom + 1;
			}
			
			
			
			yield return new WaitForSeconds(0.06f);
			
			
			Debug.Log ("deletecube cagrılıyor");
			delete_cube();
			
		}
	}

	/// <summary>
	/// Tweens every tower row back to x = z = 0 and yaw 35 over 0.15 s.
	/// </summary>
	public void correct_tower(){
		Debug.Log ("kule düzeldi!!!");
		for (int i = stack_bottom; i < stack_size + 1; i++) {
			ht = new Hashtable();
			ht.Add("id", "jumper"); 
			ht.Add("z", 0); 
			ht.Add("x", 0); 
			ht.Add("time", 0.15f);
			ht.Add("easetype", iTween.EaseType.linear); 
			iTween.MoveTo(cubes3d [i], ht);

			ht = new Hashtable();
			ht.Add("id2", "jumper2"); 
			ht.Add("z", 0); 
			ht.Add("x", 0); 
			ht.Add("y", 35); 
			ht.Add("time", 0.15f);
			ht.Add("easetype", iTween.EaseType.linear); 
			iTween.RotateTo(cubes3d [i], ht);
		}



	}


	public void finishbonus(){
		myanimatorBONUS.SetTrigger("end");
	}

	/// <summary>
	/// Scores the match, then compacts: rows below stack_size-camstatic lose their Rigidbody and
	/// fall out of the array, and the top camstatic+1 rows shift down to start at 0. Example:
	/// stack_size 6 and camstatic 5 strip row 0 and move rows 1..6 to 0..5.
	/// </summary>
	public void delete_cube () { 
		iTween.Stop();
		Debug.Log ("deletecube e girdik");
		detected_bottom = detected_top - color_number + 1;
		if(!is_gameover){
			score=score+1;
			bonusText.text="+1";
			myanimatorBONUS.SetTrigger("play");
			Invoke("finishbonus",2f);
			scoreText.text=score.ToString()+"X";
			endscoreText.text=score.ToString();
			if(score>highscore){
				highscore=score;
				highscoreText.text="BEST "+highscore.ToString();
				PlayerPrefs.SetInt("highscore",highscore);
			}
		}

		for (int i = 0; i < stack_size-camstatic; i++) {
			Rigidbody rb = cubes3d [i].GetComponent<Rigidbody> ();
			Destroy(rb);
		}

		int temp = 0;
		for (int i = stack_size-camstatic; i < stack_size + 1; i++) {
			CUBEVALUES cv = cubes3d [i].GetComponent<CUBEVALUES> ();
			cv.rownum = temp;
			cubes3d [temp] = cubes3d [i];
			temp = temp + 1;
		}



		stack_size = camstatic;

		// The top three rows get distinct negative colors (-3, -4, -5 when camstatic is 5), so
		// they can't match again or cause the shrink. topcolor keeps the old top color as a
		// material index so that the next slider avoids it.
		for (int i = stack_size-2; i < stack_size + 1; i++) {
			CUBEVALUES cv = cubes3d [i].GetComponent<CUBEVALUES> ();
			topcolor = cv.cubecolor - 1;
			cv.cubecolor = -i;
		}

		if(!is_gameover){
			in_tabbed = false;
			in_check = false;
			is_flick = false;
			create_cube2 ();

		}
		StartCoroutine("time_counter");
		Debug.Log ("yeniler eklendi!!!");
	}

	/// <summary>
	/// Caches the components, then finds the lowest run of three equal colors and stretches it to
	/// four when the next row matches too. Example: colors 2, 3, 3, 3, 1 give detected_top 3 and
	/// color_number 3.
	/// </summary>
	public void addnewcubetostack(){
		int old = -1;
		detected_top = -1;
		color_number = 0;

		for (int i = stack_bottom; i < stack_size + 1; i++) {
			rend[i] = cubes3d [i].GetComponent<Renderer>();
			cubev[i] = cubes3d [i].GetComponent<CUBEVALUES> ();
		}

		for (int i = stack_bottom; i < stack_size + 1; i++) {
			if (old == cubev[i].cubecolor) {
				color_number = color_number + 1;
			}
			else
			{
				old = cubev[i].cubecolor;
				color_number = 1;
			}
			
			if (color_number == 3) { 
				if (i + 1 < stack_size + 1) { 
					if (old == cubev[i + 1].cubecolor) { 
						color_number = color_number + 1;
						is_detected = true;
						is_deleting = true;
						detected_top = i + 1;
						break;
					} else { 
						is_detected = true;
						is_deleting = true;
						detected_top = i;
						break;
					}
				} else { 
					is_detected = true;
					is_deleting = true;
					detected_top = i;
					break;
				}
				
				
			}
			

			
		}
		
		if (is_detected) { 
			is_detected = false;
			detected_color = old;
			is_flick = true;
			Debug.Log("color_number: " + color_number + " detected_top: " + detected_top);
			StopCoroutine("time_counter");
			StartCoroutine ("flick");
			
		} else { //flick yerine otomatik olarak oluşan silme yapıldı
			
			// No match: rows below stack_size-3 lose their Rigidbody, the top camstatic+1 rows
			// shift down to start at 0, and the floor moves to just under the new row 0.
			for (int i = 0; i < stack_size-3; i++) {
				Rigidbody rb = cubes3d [i].GetComponent<Rigidbody> ();
				Destroy(rb);
			}
			
			int temp = 0;
			for (int i = stack_size-camstatic; i < stack_size + 1; i++) {
				CUBEVALUES cv = cubes3d [i].GetComponent<CUBEVALUES> ();
				cv.rownum = temp;
				cubes3d [temp] = cubes3d [i];
				temp = temp + 1;
			}
			
			
			
			stack_size = camstatic;
			
			floor.transform.position = new Vector3(0,cubes3d[0].transform.position.y - 1,0);
			
			create_cube2();
			Debug.Log ("doğal yoldan oluşacak!!!");
		}




	}

	/// <summary>
	/// Spawns the next slider in slot stack_size+1, narrowed by scale_amount and held in place with
	/// gravity off, then starts the left-right loop.
	/// </summary>
	public void create_cube2(){
		is_deleting = false;

		Debug.Log ("CREATE CUBE!!!");

		mlastcube = -1;
		mprelastcube = -1;

		int old = Random.Range (0, 4);

		while (mlastcube == old) {
			old = Random.Range (0, 4);
		}
		mlastcube = old;
		var newcube = Instantiate (cubesPrefabs3d [old].gameObject, new Vector3 (0f, 0f, 0f), Quaternion.identity) as GameObject;
		CUBEVALUES cv = newcube.GetComponent<CUBEVALUES> ();
		cv.rownum = stack_size + 1;

		newcube.transform.rotation = Quaternion.Euler (0, 35, 0);

		newcube.transform.localScale=new Vector3(newcube.transform.localScale.x-scale_amount,newcube.transform.localScale.y,newcube.transform.localScale.z-scale_amount);

		Debug.Log ("stack tepe y: " + cubes3d [stack_size].transform.position.y);
		if(cubes3d [0].transform.position.y <= 1){

			newcube.transform.position = new Vector3(-slide_amount,drop_point,0);
		}
		else
		{
			newcube.transform.position = new Vector3(-slide_amount,drop_point,0);
		}

		cubes3d [stack_size + 1] = newcube;


		Rigidbody rb = newcube.GetComponent<Rigidbody> ();

		rb.useGravity = false;
		newcube_move = true;
		move_cubel ();

	}

	/// <summary>
	/// move_cubel and move_cuber call each other through Invoke every slide_speed seconds until a
	/// tap clears newcube_move. Each pass recolors the cube and tweens it to the opposite side.
	/// </summary>
	public void move_cubel(){
		if (newcube_move) {

			Renderer newr = cubes3d [stack_size + 1].GetComponent<Renderer>();
			CUBEVALUES cv = cubes3d [stack_size + 1].GetComponent<CUBEVALUES>(); 
			int rnum = Random.Range (0, 4);
			// topcolor is -1 until the first match, so at first only two colors are excluded; with
			// three distinct exclusions only one color remains.
			while (mlastcube == rnum || mprelastcube == rnum || topcolor==rnum) {
				rnum = Random.Range (0, 4);
			}

			mprelastcube = mlastcube;
			mlastcube = rnum;
			newr.material = materials [rnum];
			// cubecolor is stored one above the material index, so it stays positive except on
			// neutralized rows.
			cv.cubecolor = rnum+1;

			ht = new Hashtable();
			ht.Add("id", "left"); 
			ht.Add("x", slide_amount); 
			ht.Add("time", slide_speed);
			ht.Add("easetype", iTween.EaseType.easeInCubic); 
			iTween.MoveTo(cubes3d [stack_size+1], ht);



			Invoke ("move_cuber", slide_speed);
		}
	}

	public void move_cuber(){
		if (newcube_move) {
			Renderer newr = cubes3d [stack_size + 1].GetComponent<Renderer>();
			CUBEVALUES cv = cubes3d [stack_size + 1].GetComponent<CUBEVALUES>(); 
			int rnum = Random.Range (0, 4);
			while (mlastcube == rnum || mprelastcube == rnum || topcolor==rnum) {
				rnum = Random.Range (0, 4);
			}

			mprelastcube = mlastcube;
			mlastcube = rnum;
			newr.material = materials [rnum];
			cv.cubecolor = rnum+1;

			ht = new Hashtable();
			ht.Add("id", "right"); 
			ht.Add("x", -slide_amount); 
			ht.Add("time", slide_speed);
			ht.Add("easetype", iTween.EaseType.easeInCubic); 
			iTween.MoveTo(cubes3d [stack_size+1], ht);


			Invoke ("move_cubel", slide_speed);
		}
	}

	/// <summary>
	/// bottomplay and openingplay are called by name through Invoke.
	/// </summary>
	private void topplay(){

		top.Play();
	}
	private void bottomplay(){
		
		bottom.Play();
	}
	private void openingplay(){
		
		opening.Play();
	}

	private void pointplay(){
		
		point.Play();
	}

	private void successplay(){
		success.volume=0.2f;
		success.Play();
		

	}

	private void cheersplay(){
		
		cheers.Play();
		
	}

}
