using UnityEngine;

/// <summary>
/// The order e-mails, in the order they arrive.
/// </summary>
public class MailBox : MonoBehaviour {
	public Email[] Maile;
	
	public int getMailsNo(){
		return Maile.Length;
	}
	
	public Email getMail(int index){
		return Maile[index];
	}
	
	public Email getCurrentMail(){
		return getMail(SaveGame.MaxMail);
	}
}
