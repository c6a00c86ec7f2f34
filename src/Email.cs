/*
 * Builds one mail's sender, subject and body from a text table entry whose first two lines are the
 * sender and subject, and fills the order payment into the body and reply texts. Unlock state
 * comes from the inspector flag or from a PlayerPrefs entry named after the GameObject.
 */
using UnityEngine;

public class Email : MonoBehaviour {
	public string TrescID="";
	public string PictureName="";
	public bool isReply;
	public bool isPhoto;
	
	public int WarunekWyslanychDzbankow = 0; //odblokowuje mie jak wysłano to rano
	public int WarunekSprzedanychDzbankow = 0; //odblokowuje mie jak wysłano to rano

		
	public int KasaZaZamowienie = 0;
	
	public bool Unlocked=true;  //czy od razu pokazaś emala
	public bool UnlockQuests=false;
	
	/// <summary>
	/// 2 means nothing has been captured yet; 1 or 0 records whether the mail was unlocked on the
	/// first isUnlocked call, and reset restores that.
	/// </summary>
	private int unlockedCopy=2;
	string From="";
	string Topic="";
	string Tresc="";
	[HideInInspector]public float MaxDlugoscNew=0;

	void Start () {
		MaxDlugoscNew=0;
	}
	
	public void reset(){
		if(unlockedCopy==1) Unlocked=true;
		else Unlocked=false;
		
		unlockedCopy=2;
	}

	public bool isUnlocked(){
		if(unlockedCopy==2){
			if(Unlocked) unlockedCopy=1;
			else unlockedCopy=0;
		}
		
		// A locked mail becomes unlocked when PlayerPrefs holds 1 under the object's name; an
		// unlocked mail is not checked again.
		if(!Unlocked)
		if(PlayerPrefs.GetInt(transform.name,0) == 1) Unlocked = true;
		else Unlocked = false;
		
		return Unlocked;
	}
	
	public void SaveIt(){
		PlayerPrefs.SetString("mail_save",Dzbanek);
	}
	
	public string getTresc(){
		MailParser();
		// Fills {0} with the payment amount; MailParser runs first, so each call formats freshly
		// parsed text.
		Tresc = string.Format(Tresc, KasaZaZamowienie);
		return Tresc;
	}
	
	public string getFrom(){
		MailParser();
		return From;
	}
	
	public string getTopic(){
		MailParser();
		return Topic;
	}
	
	public string Dzbanek {
		get {
			return GetText("dzbanek");
		}
	}
	
	public string GetText(string file_name){

		string mail_folder = gameObject.name;
		// The GameObject name is the resource folder, so renaming the object changes which texts
		// load.
		string path = "_emails/" + "English" + "/" + mail_folder + "/" + file_name;
		Resources.Load(path);  // nie wiem dlaczego, ale na chuju jest bez tego, proby ładowania!!!
		return (Resources.Load(path) as TextAsset).text; 

	}
	
	// wybiera imie z wiadomoć i oraz FROM Odpowiedz i Temat
	public void MailParser () {
	 	string MailValue = TextManager.GetStringByID(TrescID);
		// Needs at least two lines. For example, "A\nB\nx\ny" gives From "A", Topic "B" and body
		// "\nx\n   y\n", with each body line after the first indented by three spaces.
		string[] Values = MailValue.Split('\n');
		From = Values[0];
		Topic = Values[1];
		Tresc = "\n";
		for(int i=2; i < Values.Length; i++){
			if(i>2)
				Tresc+= "   ";
			Tresc += Values[i] + '\n';
		}
	}
	
	public string getOdpowiedz(){
		string odp =TextManager.GetStringByID(TrescID + "_POS");
		// A null or empty reply is returned unformatted.
		if(!string.IsNullOrEmpty(odp))
			odp = string.Format(odp, KasaZaZamowienie);
		return odp;
	}
	
	public string getOdpowiedzNegatywna(){
		string odp = TextManager.GetStringByID(TrescID + "_NEG");
		if(!string.IsNullOrEmpty(odp))
			odp = string.Format(odp, KasaZaZamowienie);
		return odp;
	}
	
}
