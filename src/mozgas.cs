/*
 * Drives spawned obstacles upward with one velocity shared by all instances, removing them above
 * the top edge and adding to the stored score. Movement waits until Szamol, first invoked one
 * second after Start and then every 0.3 seconds, has raised ido to 2, about 1.3 seconds in.
 */
using UnityEngine;

public class mozgas : MonoBehaviour {
	
	public bool leftspot;
	public bool rightspot;
	public int szam;
	
	private  static int asd;
	
	
	public float speed;
	public int score;
	/// <summary>
	/// Static, so every obstacle reads and changes the same speed; Speed resets it to 5 whenever
	/// the player is above -8.5.
	/// </summary>
	private static Vector2 velocity = new Vector2(0,6);
	private static Vector2 velocity2 = new Vector2(0,0);
	
	public int ido;
	
	void Awake(){
		ido=0;
	}
	

	void Start () {
	
	    InvokeRepeating("Szamol",1f,0.3f);
	
		if((this.gameObject.name== "rud(Clone)")||(this.gameObject.name== "rud2(Clone)")||(this.gameObject.name== "rud3(Clone)")||(this.gameObject.name== "rud4(Clone)")||(this.gameObject.name== "rud5(Clone)")){

		this.transform.position = new Vector3(Random.Range(-6.5f, 2.2f), this.transform.position.y, 0);
		
		}
		
		
			if((this.gameObject.name== "brick0(Clone)")||(this.gameObject.name== "brick1(Clone)")||(this.gameObject.name== "brick2(Clone)")||(this.gameObject.name== "brick3(Clone)")||(this.gameObject.name== "brick4(Clone)")){
			
			// Random.Range with int arguments excludes the upper bound, giving 0 to 4.
			szam = Random.Range (0,5);
			this.transform.position = new Vector3(Random.Range(-6.5f, 2.2f), this.transform.position.y, 0);
			}
	}
	
	

	
	void Update () {
		Speed();
		
		if(ido==2){
		rigidbody2D.velocity = velocity;
		}
		else{
			rigidbody2D.velocity = velocity2; //berakjuk a velocity valtozot
		}
		
		if(this.gameObject.transform.position.y > 8.5f){
		
		
		// Only rud objects add a point to the saved score when they pass above 8.5.
		if((this.gameObject.name== "rud(Clone)")||(this.gameObject.name== "rud")||(this.gameObject.name== "rud2(Clone)")||(this.gameObject.name== "rud3(Clone)")||(this.gameObject.name== "rud4(Clone)")||(this.gameObject.name== "rud5(Clone)")){
				
               PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 1);

			}
		Destroy (this.gameObject);
		}
		
		if((this.gameObject.name== "brick0(Clone)")){
				// A szam of 0 or 1 removes brick0, a 2-in-5 chance; the other bricks below go only
				// on 0, a 1-in-5 chance.
				if(szam<2){
				Destroy (this.gameObject);
				}
			}
		
		if((this.gameObject.name== "brick1(Clone)")||(this.gameObject.name== "brick2(Clone)")||(this.gameObject.name== "brick3(Clone)")||(this.gameObject.name== "brick4(Clone)")){
				if(szam<1){
				Destroy (this.gameObject);
				}
			}
		
		
		Speed();
		
	}
	
	
		
		void Speed(){
		
		
		
			if(GameObject.Find("Player").transform.position.y > -8.5f){
			
			velocity = new Vector2(0,5 );
		
			}
			else{
			
			// Each call grows speed by 0.1%; every live obstacle calls it twice a frame, so the
			// growth quickens with their number.
			velocity = new Vector2(0,velocity.y *1.001f);
		
		
			}
		
		}
	
	
	
	void Szamol(){
	
		if(ido<2){
		ido++;
		}
	
	}
	
}
