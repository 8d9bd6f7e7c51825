/*
 * Fetches a notice response over HTTP when the scene starts, or on demand through QuestUrl, and
 * picks fields out of the text by plain string scanning instead of a JSON parser. Quest reads
 * success, then a first id, action, message, forceAction and pic, then a second id, action and
 * message, in that fixed order. Each step cuts result forward past the previous key, so a repeated
 * key name such as id matches its next occurrence. Values land in the public fields, which the
 * properties below read and write directly.
 */
using UnityEngine;
using System.Collections;

public class JsonParse : MonoBehaviour {
	
	private bool done;
	private string result;
	
	public int success;
	public string id1;
	public string action1;
	public string message1;
	public string forceAction1;
	public string id2;
	public string action2;
	public string message2;
	public string pic;
	
	private string url = "http://www.notices.example/api/gameNotice.php?appID=1&country=CN&lang=en&device=iPad3,1&os=0";
	// Use this for initialization
	void Start () {
		// Stores "0" under xuleurl only when no value exists yet, leaving any earlier value
		// intact.
		if(!PlayerPrefs.HasKey("xuleurl")){
			PlayerPrefs.SetString("xuleurl","0");
		}
		
		Debug.Log("go");
		StartCoroutine(Quest(url));
	}
	
	public void QuestUrl(string _url){
		StartCoroutine(Quest(_url));
	}
	
	IEnumerator Quest(string _url) {
		done = false;
        Debug.Log("start");
		WWW www = new WWW(_url);
		yield return www;
		
		Debug.Log("over");
		// Parsing runs only on a finished request with no error; otherwise done stays false and
		// every field keeps its previous value.
		if(www.isDone && www.error == null){
			done = true;
			result = www.text;
			Debug.Log(result);
			trimString("success");
			result = result.Substring("success\":".Length);
			// Only one character after the colon is read, so success must be a single digit; for
			// example success":1, gives 1.
			Success = int.Parse(result.Substring(0, 1));
			
			trimString("id");
			result = result.Substring("id\":\"".Length);
			int _index = result.IndexOf('"');
			// An index of 0 means the quoted value is empty; otherwise the text up to the closing
			// quote is the value.
			if(_index == 0){
				Id1 = string.Empty;
			}else{
				Id1 = result.Substring(0, _index);
			}
			
			trimString("action");
			result = result.Substring("action\":\"".Length);
			_index = result.IndexOf('"');
			if(_index == 0){
				Action1 = string.Empty;
			}else{
				Action1 = result.Substring(0, result.IndexOf('"'));
			}
			
			trimString("message");
			result = result.Substring("message\":\"".Length);
			_index = result.IndexOf('"');
			if(_index == 0){
				Message1 = string.Empty;
			}else{
				Message1 = result.Substring(0, result.IndexOf('"'));
			}
			
			trimString("forceAction");
			result = result.Substring("forceAction\":\"".Length);
			_index = result.IndexOf('"');
			if(_index == 0){
				ForceAction1 = string.Empty;
			}else{
				ForceAction1 = result.Substring(0, result.IndexOf('"'));
			}
			
			trimString("pic");
			result = result.Substring("pic\":\"".Length);
			_index = result.IndexOf('"');
			if(_index == 0){
				Pic = string.Empty;
			}else{
				Pic = result.Substring(0, result.IndexOf('"'));
			}
			
			// This finds the second id, because result already starts past the first one.
			trimString("id");
			result = result.Substring("id\":\"".Length);
			_index = result.IndexOf('"');
			if(_index == 0){
				Id2 = string.Empty;
			}else{
				Id2 = result.Substring(0, result.IndexOf('"'));
			}
			
			trimString("action");
			result = result.Substring("action\":\"".Length);
			_index = result.IndexOf('"');
			if(_index == 0){
				Action2 = string.Empty;
			}else{
				Action2 = result.Substring(0, result.IndexOf('"'));
			}
			
			trimString("message");
			result = result.Substring("message\":\"".Length);
			_index = result.IndexOf('"');
			if(_index == 0){
				Message2 = string.Empty;
			}else{
				Message2 = result.Substring(0, result.IndexOf('"'));
			}
		}
    }
	
	
	/// <summary>
	/// Drops leading characters one at a time until result starts with the pattern, so the caller's
	/// Substring lands just past the key; for {"x":1,"id":"7"} and pattern id this leaves id":"7"}.
	/// If the pattern never appears, result shrinks to empty and Substring(1) throws.
	/// </summary>
	void trimString(string _pattern){
		Debug.Log("patter = " + _pattern);
		while(!result.StartsWith(_pattern)){
			result = result.Substring(1);
		}
		Debug.Log("result = " + result);
	}
	
	public string Action1
	{
		get { return action1; }
		set { action1 = value; }
	}
	
	
	public string Action2
	{
		get { return action2; }
		set { action2 = value; }
	}
	
	
	public string ForceAction1
	{
		get { return forceAction1; }
		set { forceAction1 = value; }
	}
	
	
	public string Message1
	{
		get { return message1; }
		set { message1 = value; }
	}
	
	
	public string Message2
	{
		get { return message2; }
		set { message2 = value; }
	}
	
	public string Pic
	{
		get { return pic; }
		set { pic = value; }
	}
	
	
	public int Success
	{
		get { return success; }
		set { success = value; }
	}
	
	public string Id1
	{
		get { return id1; }
		set { id1 = value; }
	}
	
	public string Id2
	{
		get { return id2; }
		set { id2 = value; }
	}
}
