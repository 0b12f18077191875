using UnityEngine;

//Code de base du tutorial
public class plateformer_controls : MonoBehaviour
{
public float speed = 6.0f;
public float jumpSpeed = 8.0f;
public float gravity = 20.0f;

private Vector3 moveDirection = Vector3.zero;
private bool canJump = true;

public void Update()
{
		// Uses the CharacterController added to the player
		CharacterController characterController = (CharacterController)GetComponent(typeof(CharacterController));
		// Changes the moveDirection variable based off of Horizontal inputs according to speed
		if (characterController.isGrounded == true)
		{
			// Horizontal input drives z, because the camera looks along z and the level runs
			// sideways on screen.
			moveDirection = new Vector3(0,0, Input.GetAxis("Horizontal"));
			moveDirection *= speed;
			// Jumping is refilled only on ground, so airborne input keeps the last ground
			// velocity.
			canJump = true;
		}
		//Turns the player towards the direction moving
		if(moveDirection.sqrMagnitude > 0.05f )
		{
				// Slerp with t 1 snaps straight to the target rotation.
				if (Input.GetAxis("Horizontal") != 0 && characterController.isGrounded == true)
					transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation( moveDirection),1);
		}
			
		
			
		// This line causes character to jump if space is pressed, can jump is true and they are on the ground
		if(Input.GetButton("Jump") && canJump)
		{
				moveDirection.y = jumpSpeed;
				canJump = false;
		}
		
	// Gravity subtracted from the Y axis according to the Time.DeltaTime
	moveDirection.y -= gravity * Time.deltaTime;
	characterController.Move (moveDirection*Time.deltaTime);
	
}

}
