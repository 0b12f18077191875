using UnityEngine;


//Code de plateformer modifie
//V2 inclu : Le DOUBLE JUMP ainsi que le JUMEAU MAGIQUE
[RequireComponent (typeof(CharacterController))]
public class plateformer_controls_v2 : MonoBehaviour
{

	//keywords publics qui peuvent etre modifier dans le component Plateformer V2 Controls
public float speed = 6.0f;
public float jumpSpeed = 8.0f;
public float gravity = 20.0f;
public int nbTv = 1;
private Vector3 moveDirection = Vector3.zero;
private bool canJump = true;
public AnimationClip idleAnimation;
public AnimationClip walkAnimation;
public AnimationClip runAnimation;
public AnimationClip jumpPoseAnimation;


//compteur de saut
private int jumpCount;
//permet de savoir dans quel sens le personnage regarde
private string uneDirection;
//boolean pour savoir si il y a une collision ou non
private bool charCollision;

public void Update()
	{
	
		// Uses the CharacterController added to the player
		CharacterController characterController = (CharacterController)GetComponent(typeof(CharacterController));
		
		//si le personnage touche le sol
		if (characterController.isGrounded == true)
		{
			// Divides rather than resets, so with no input a speed of 6 decays to 1 per grounded
			// frame and then shrinks toward zero.
			moveDirection /= speed;
			canJump = true;
			//remet le jump a 0
			jumpCount = 0;
			
			//Idle-run
			if(Input.GetAxis("Horizontal") != 0)
			{
				
				moveDirection = new Vector3(0,0, Input.GetAxis("Horizontal"));
				moveDirection *= speed;
				//joue l,animation de run
				animation.Play("run");
			}
			//joue lanimation de idle
			if(characterController.velocity.sqrMagnitude < 0.1f )
			{
				//joue l,animation de idle
				animation.Play("idle");
			}
				
		}
		//Turns the player towards the direction moving
		if(moveDirection.sqrMagnitude > 0.05f )
		{
				// Turning happens only on ground, so the facing set by a wall jump holds until
				// landing.
				if (Input.GetAxis("Horizontal") != 0 && characterController.isGrounded == true)
					transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation( moveDirection),1);
		}
			
	
		//gestion de la direction du personnage
		if (Input.GetKeyDown("left"))
		{
			// Set only on key press, so it stays null until left or right is first pressed, and
			// wall jumps need it set.
			uneDirection = "left";
		}
		if (Input.GetKeyDown("right"))
		{
			uneDirection = "right";
		}	

		//Raycast attache au joueur
		//direction du raycast
		Vector3 fwd = transform.TransformDirection (Vector3.forward);
		//permet de recuperer la direction du personnage
		//si il touche un object
		if (Physics.Raycast (transform.position, fwd, 1)) {
			
			//dit unityScript que je le vois
			charCollision = true;
		}
		//il ne me voit pas
		else {
			charCollision = false;
		}
			
		//check si il saute, si il ne saute pas 3 fois et si il ne touche pas  le sol
		if(Input.GetButtonDown("Jump") && jumpCount <2 )
		{
			//joue l'animation de jump
			animation.Play("jump");
			//incremente jumpCount a chaque "saut"
			jumpCount++;
			
			//verification de direction gauche a droite
			if(charCollision && uneDirection == "right" && uneDirection != "left" && !characterController.isGrounded)
			{
				//tourne le personage pour le mouvement de sortie
				transform.Rotate(new Vector3(0,-180,0));
				//fait partir le personage vers le haut et a droite
				moveDirection.Set(0, jumpSpeed, -8);
				//remet le jumpCount a 1 pour le prochain double jump
				jumpCount = 1;
				uneDirection = "left";
				print("jump vers le left");
			}
			//droite a gauche
			else if(charCollision && uneDirection == "left" && uneDirection != "right" && !characterController.isGrounded)
			{
				transform.Rotate(new Vector3(0,-180,0));
				moveDirection.Set(0, jumpSpeed, 8);
				jumpCount = 1;
				uneDirection = "right";
				print("jump vers le right");
			}
			//vitesse verticale du saut
			moveDirection.y = jumpSpeed;
			
			
		}
		
		
		// Gravity subtracted from the Y axis according to the Time.DeltaTime
		moveDirection.y -= gravity * Time.deltaTime;
		characterController.Move (moveDirection*Time.deltaTime);
	//fin de l'update
	}
	//fin de la classe
}
