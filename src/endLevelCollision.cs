using UnityEngine;

//detection de la fin du niveau du personnage.
public class endLevelCollision : MonoBehaviour
{
	//detection de la fin du niveau du personnage.
	public void OnTriggerEnter (Collider objetInfo) 
	{
		// Only logs; any other tagged collider entering is ignored.
		if(objetInfo.gameObject.tag =="Player")
			print("fin");
	}
}
