using UnityEngine;

//Cette classe permet de detecter les collision avec les objet de la scene
//Elle permet aussi de debloquer les videos quand le personage passe a travers dans le vide

public class OnCollision : MonoBehaviour
{
	private UnityScript.Lang.Array listTv = new UnityScript.Lang.Array();
	
	/// <summary>
	/// Tags are compared independently, so one trigger enter adds at most one name, but re-entering
	/// the same TV object pushes a duplicate.
	/// </summary>
	public void OnTriggerEnter (Collider objetInfo) 
	{
		if(objetInfo.gameObject.tag =="TV1")
			listTv.Push("Tv1");
		if(objetInfo.gameObject.tag =="TV2")
			listTv.Push("Tv2");
		if(objetInfo.gameObject.tag =="TV3")
			listTv.Push("Tv3");
		if(objetInfo.gameObject.tag =="TV4")
			listTv.Push("Tv4");
		if(objetInfo.gameObject.tag =="TV5")
			listTv.Push("Tv5");
		
		//le tag vide est le vide du serveur
		if(objetInfo.gameObject.tag=="Vide")
		{
			print("vide");
			//permet d'initialiser un niveau (0 correspond au premier niveau, on peut changer cette valeur pour le niveau que l'on veut
			Application.LoadLevel(0);
		}
		
		//si jamais le personnage frape une boite a coin a gauche le print confirme le contact
		if(objetInfo.gameObject.tag=="CoinBox")
			print("coinBox");
		
		//si le joueur touche a la fin du niveau, on recommence au premier niveau
		if(objetInfo.gameObject.tag =="LevelEnd")
		{
			Application.LoadLevel(0);
		}
			
	}
	//permet de retourner la liste des videos a avoir
	public UnityScript.Lang.Array getTvList()
	{
		// Returns the live array, so callers see later pushes and can modify it.
		return listTv;
	}
}
