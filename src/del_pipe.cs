/*
 * Sets up and drives one spawned obstacle piece, choosing its behaviour by the GameObject's tag.
 * Start runs once per piece: it picks a random spin direction and a laser travel direction, finds
 * the player and camera by scene path, mutes the sound-emitting kinds, and gives pipes and walls a
 * random material, tilt and x offset. Update then turns that sound on once the player is within
 * 100 units, destroys the piece once it falls behind the player on z, and either slides lasers
 * side to side, spins rotating walls and props, or aims and fires turrets. A piece tagged canon
 * removes itself after 10 seconds and is exempt from the behind-player removal.
 */
using UnityEngine;

[System.Serializable]
public class del_pipe : MonoBehaviour {
	
public GameObject player;
public GameObject canon;
public GameObject barrel;
public Material[] pipe_m;
public Material[] wall_m;
/// <summary>
/// Index into pipe_m (0 to 5) or wall_m (0 to 11), depending on the kind.
/// </summary>
public int rand_tex;
public Vector3 rot;
/// <summary>
/// rand_rot picks the z tilt in Start and last_rand holds the previous pick, so the draw loop
/// repeats until the two differ.
/// </summary>
public int rand_rot;
public int last_rand;
/// <summary>
/// Sign of the laser's x travel, +1 or -1, used only by the laser branches of Update.
/// </summary>
public int move;
public float speed;
/// <summary>
/// Timer shared by the rotating-wall branch and the turret fire interval; a piece takes only one of
/// those branches.
/// </summary>
public float rtime;
public float dist;
public AudioClip canon_fire;
public Camera main_cam;
/// <summary>
/// Sign, +1 or -1, of the z spin for moving walls and props.
/// </summary>
public int rand_ang;
	
	public void Start (){
// Integer Range excludes its maximum, so ran is 0 or 1 and each spin direction is equally likely.
int ran = UnityEngine.Random.Range(0,2);

if (ran == 0) rand_ang =1;
else
rand_ang = -1;
		
		// These laser kinds start moving toward +x and every other kind starts toward -x.
		if (this.tag == "c_laser_1" || this.tag == "s_laser" || this.tag == "i_laser" || this.tag == "fire_pipe_s" || this.tag == "w_laser") 
			move =1;
else
			move=-1;
		
		// A leading slash makes Find match only root-level objects, so player can be null, and
		// Update checks for that.
		player = GameObject.Find("/player(Clone)");
main_cam = GameObject.Find ("/Camera").camera;
		
		// These kinds start silent; Update re-enables their AudioSource when the player is within
		// 100 units.
		if (this.gameObject.tag == "fire_p" || this.gameObject.tag == "fire_wall" || this.gameObject.tag == "laser_s_w" || this.gameObject.tag == "w_laser" || this.gameObject.tag == "c_laser_1" || this.gameObject.tag == "s_laser" || this.gameObject.tag == "i_laser" || this.gameObject.tag == "fire_pipe_s" || this.gameObject.tag == "fire_wall_m" || this.gameObject.tag == "fire_pipe_m")
		this.gameObject.audio.enabled = false;
		
		string kind = this.gameObject.tag;
			if (kind == "s_pipe" || kind == "i_pipe") {
				// Values 0 to 5, so pipe_m must hold at least six materials.
				rand_tex = UnityEngine.Random.Range(0,6);
				this.renderer.material = pipe_m[rand_tex];
				// Stands the pipe up with -90 degrees about x, then adds a random yaw from -45 to
				// 89 degrees.
				this.transform.Rotate(-90,0,0);
				this.transform.Rotate(0,UnityEngine.Random.Range(-45,90),0);
			
				Vector3 pos = this.transform.position;
// Integer Range gives an x from -20 to -2, shifting the piece sideways.
pos.x = UnityEngine.Random.Range(-20,-1);
				this.transform.position = pos;
			}
			else if(kind== "d_pipe"){
				rand_tex = UnityEngine.Random.Range(0,6);
				this.renderer.material = pipe_m[rand_tex];

				// d_pipe moves and tilts its parent, so everything under that parent moves with
				// it.
				Vector3 pos = this.transform.parent.position;
	pos.x = UnityEngine.Random.Range(-20,-1);
				this.transform.parent.position = pos;
				
			// Draws 0 to 3 until the value differs from last_rand. A value of 0 or 1 tilts the
			// piece by ±45 degrees about z, 2 turns it 90 degrees, and 3 leaves it unrotated.
			while (rand_rot == last_rand)
			rand_rot = UnityEngine.Random.Range(0,4);
			
				if (rand_rot==0)
				this.transform.parent.transform.Rotate(0,0,45);
				else if(rand_rot==1)
					this.transform.parent.transform.Rotate(0,0,-45);
				else if(rand_rot==2)
					this.transform.parent.transform.Rotate(0,0,90);
				
				// Start runs once per component, so each piece compares only against its own
				// stored last_rand.
				last_rand = rand_rot;
			}
			else if(kind== "c_pipe"){
			while (rand_rot == last_rand)
			rand_rot = UnityEngine.Random.Range(0,4);
			
				if (rand_rot==0)
				this.transform.Rotate(0,0,45);
				else if(rand_rot==1)
					this.transform.Rotate(0,0,-45);
				else if(rand_rot==2)
					 this.transform.Rotate(0,0,90);
				
				last_rand = rand_rot;
			}
			else if(kind== "cc_pipe"){
				rand_tex = UnityEngine.Random.Range(0,6);
				this.renderer.material = pipe_m[rand_tex];
			}
			else if(kind== "t_pipe" || kind== "4_pipe"){
				rand_tex = UnityEngine.Random.Range(0,6);
				this.renderer.material = pipe_m[rand_tex];
				
			while (rand_rot == last_rand)
			rand_rot = UnityEngine.Random.Range(0,4);
			
				if (rand_rot==0)
				this.transform.parent.transform.Rotate(0,0,45);
				else if(rand_rot==1)
					this.transform.parent.transform.Rotate(0,0,-45);
				else if(rand_rot==2)
					this.transform.parent.transform.Rotate(0,0,90);
				
				last_rand = rand_rot;
			}
			else if(kind == "s_wall" || kind== "i_wall") {
				// Values 0 to 11, so wall_m must hold at least twelve materials.
				rand_tex = UnityEngine.Random.Range(0,12);
				this.renderer.material = wall_m[rand_tex];
				
while (rand_rot == last_rand)
			rand_rot = UnityEngine.Random.Range(0,4);
			
				if (rand_rot==0)
				this.transform.Rotate(0,0,45);
				else if(rand_rot==1)
					this.transform.Rotate(0,0,-45);
				else if(rand_rot==2)
					this.transform.Rotate(0,0,90);
				
				last_rand = rand_rot;
				
				Vector3 pos = this.transform.position;
	pos.x = UnityEngine.Random.Range(-20,-1);
				this.transform.position = pos;
			}
			else if(kind== "d_wall"){
				rand_tex = UnityEngine.Random.Range(0,12);
				// Only direct children are visited, and every child tagged d_wall gets the same
				// material.
				foreach(Transform child in this.transform){
				if(child.gameObject.tag == "d_wall"){
					child.gameObject.renderer.material = wall_m[rand_tex];
				}
				}
				
while (rand_rot == last_rand)
			rand_rot = UnityEngine.Random.Range(0,4);
			
				if (rand_rot==0)
				this.transform.Rotate(0,0,45);
				else if(rand_rot==1)
					this.transform.Rotate(0,0,-45);
				else if(rand_rot==2)
					this.transform.Rotate(0,0,90);
				
				last_rand = rand_rot;
				
				Vector3 pos = this.transform.position;
	pos.x = UnityEngine.Random.Range(-20,-1);
				this.transform.position = pos;
			}
			else if(kind == "fire_p") {				
while (rand_rot == last_rand)
			rand_rot = UnityEngine.Random.Range(0,4);
			
				if (rand_rot==0)
				this.transform.Rotate(0,0,45);
				else if(rand_rot==1)
					this.transform.Rotate(0,0,-45);
				else if(rand_rot==2)
					this.transform.Rotate(0,0,90);
				
				last_rand = rand_rot;	
				
				Vector3 pos = this.transform.position;
	pos.x = UnityEngine.Random.Range(-20,-1);
				this.transform.position = pos;
			}
			else if(kind == "fire_wall") {				
while (rand_rot == last_rand)
			rand_rot = UnityEngine.Random.Range(0,4);
			
				if (rand_rot==0)
				this.transform.Rotate(0,0,45);
				else if(rand_rot==1)
					this.transform.Rotate(0,0,-45);
				else if(rand_rot==2)
					this.transform.Rotate(0,0,90);
				
				last_rand = rand_rot;				
			}
		else if(kind == "laser_s_w") {				
				Vector3 pos = this.transform.position;
	pos.x = UnityEngine.Random.Range(-20,-1);
				this.transform.position = pos;
			}
			else if(kind == "moving_w") {	
				rand_tex = UnityEngine.Random.Range(0,12);
				foreach(Transform child in this.transform){
				if(child.gameObject.tag == "moving_w"){
					child.gameObject.renderer.material = wall_m[rand_tex];
				}
				}		
		
			}
			else if(kind== "canon"){
			// Shots from turrets end up here and are removed 10 seconds after they appear.
			Destroy(this.gameObject,10);
			}
			else if(kind == "d_turret"){
			while (rand_rot == last_rand)
			rand_rot = UnityEngine.Random.Range(0,4);
			
				if (rand_rot==0)
				this.transform.Rotate(0,0,45);
				else if(rand_rot==1)
					this.transform.Rotate(0,0,-45);
				else if(rand_rot==2){
					this.transform.Rotate(0,0,90);
				
				Vector3 pos = this.transform.position;
	// The turret is pinned to x = -13 only in the 90-degree case; the other cases keep their spawn
	// x.
	pos.x = -13;
				this.transform.position = pos;
				}
				last_rand = rand_rot;
			}
	}
	
	public void Update (){
		// This tag test guards only the player block that follows. Audio is switched on once the
		// player is within 100 units, and it is not switched off here.
		if (this.gameObject.tag == "fire_p" || this.gameObject.tag == "fire_wall" || this.gameObject.tag == "laser_s_w" || this.gameObject.tag == "w_laser" || this.gameObject.tag == "c_laser_1" || this.gameObject.tag == "s_laser" || this.gameObject.tag == "i_laser" || this.gameObject.tag == "fire_pipe_s" || this.gameObject.tag == "fire_wall_m" || this.gameObject.tag == "fire_pipe_m")
		if (player!=null){
		dist = Vector3.Distance(player.transform.position, this.transform.position);
		if (dist < 100)
		this.gameObject.audio.enabled = true;
		}
		
		// Example: with the player at z 50, a piece at z 49.9 is destroyed. Canon shots are exempt
		// and rely on their own 10-second timer.
		if (player!=null)
		if (this.transform.position.z < player.transform.position.z && this.tag != "canon" )
        Destroy(this.gameObject);
		
		string kind = this.gameObject.tag;
			// Ping-pong between x -29 and 8. Example: at x 7.9 moving right, a 0.25 step reaches
			// 8.15, the clamp sets it to exactly 8, and the next frame's equality test flips move
			// to -1.
			if (kind == "s_laser" || kind == "i_laser" || kind == "fire_pipe_s") {
				speed =15;
				if (this.transform.position.x==-29)
				move =1;
				if (this.transform.position.x==8)
				move =-1;
				this.transform.Translate(Vector3.right * Time.deltaTime * move * speed,Space.World);
				
				Vector3 pos = this.transform.position;
	// Clamping to the exact bound is what lets the == tests above match.
	pos.x = Mathf.Clamp(pos.x, -29,8 );
				this.transform.position = pos;
			}
			else if (kind == "w_laser") {
				speed = 15;
				if (this.transform.position.x==-29)
				move =1;
				if (this.transform.position.x==8)
				move =-1;
				this.transform.Translate(Vector3.right * Time.deltaTime * move * speed,Space.World);
				
				Vector3 pos = this.transform.position;
	pos.x = Mathf.Clamp(pos.x, -29,8 );
				this.transform.position = pos;
			}
			else if (kind == "c_laser_1") {
				speed =15;
				// Bounds are tested in the parent's local space (±20), while the step is taken
				// along world right.
				if (this.transform.localPosition.x==-20)
				move =1;
				if (this.transform.localPosition.x==20)
				move =-1;
				this.transform.Translate(Vector3.right * Time.deltaTime * move * speed,Space.World);
				
				Vector3 pos = this.transform.localPosition;
	pos.x = Mathf.Clamp(pos.x, -20,20 );
				this.transform.localPosition = pos;
			}
			else if (kind == "c_laser_2") {
				speed = 15;
				if (this.transform.localPosition.x==-20)
				move =1;
				if (this.transform.localPosition.x==20)
				move =-1;
				this.transform.Translate(Vector3.right * Time.deltaTime * move * speed,Space.World);
				
				Vector3 pos = this.transform.localPosition;
	pos.x = Mathf.Clamp(pos.x, -20,20 );
				this.transform.localPosition = pos;
			}
			else if(kind == "moving_w" || kind== "fire_wall_m")
			{
				// Every 4 seconds the wall snaps 45 degrees about z, in the direction set by
				// rand_ang.
				rtime+= Time.deltaTime;
			if (rtime > 4){
				rtime =0;
				
				Vector3 angles = this.transform.eulerAngles;
angles.z += 45 * rand_ang;
				this.transform.eulerAngles = angles;
			}
			}
			else if(kind== "prop" || kind == "fire_pipe_m")
			{
				Vector3 angles = this.transform.eulerAngles;
// Continuous spin at 55 degrees per second.
angles.z += 55 * Time.deltaTime * rand_ang;
				this.transform.eulerAngles = angles;
			}
			else if (kind == "turt" || kind == "d_turret_s")
			{
				if (player!=null)
				{
			dist = Vector3.Distance(player.transform.position, this.transform.position);
			// The turret tracks and fires only while the player is between 25 and 120 units away.
			if (dist <120 && dist >25)
			{
			// Aims 20 units ahead of the player along z.
			Vector3 targetPos = player.transform.position + new Vector3(0,0,20);

			this.transform.LookAt(targetPos);
							rtime+= Time.deltaTime;
			// rtime grows only while the player is in range, so a shot is fired every 0.5 s of
			// in-range time.
			if (rtime > 0.5f){
			rtime = 0;
			GameObject cannonball = (GameObject) Instantiate(this.canon, barrel.transform.position, this.transform.rotation);
// The sound plays from the camera's AudioSource, not from the turret's.
main_cam.audio.PlayOneShot(canon_fire,1);
// Pushes the shot along the turret's forward axis, which LookAt has just pointed at the target.
cannonball.rigidbody.AddForce(this.transform.forward * 5000);
			}
			
			
				}
			}
			}
	}
}
