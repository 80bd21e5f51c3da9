/*
 * Talks to a remote game server over HTTP. Each request coroutine builds a Hashtable of string
 * fields, turns it into JSON with LitJson, posts it as UTF-8 to Server with the function name
 * appended, waits on the WWW, then passes the reply body to its matching ...Ret parser. Each
 * parser goes through getRMD to turn the reply into an RMD and writes its results into the shared
 * static fields (session, good_id, ret, rmd). Callers are told through SendMessage after the
 * request ends, so a callback must read these statics rather than a return value.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;
using System.Text;

/// <summary>
/// Reply envelope. rc starts at -1, so an RMD that was never filled reads as a failure.
/// </summary>
public class RMD{
	public int rc=-1;
	
	public string msg;
	
	public JsonData data;
	
	public RMD(){
		
	}
	
	public void setRc(int rc){
		this.rc = rc;
	}
	
	public void setMsg(string msg){
		this.msg = msg;
	}
	
	public void setData(JsonData data){
		this.data = data;
	}
}

public class GameManagerInterface {
	public const string Server="http://api.game.example:8080/games3/api?func=";
	
	public static string session=null;

	public static string good_id = null;

	public static ArrayList usersArray = new ArrayList();
	
	public static ArrayList rankUsersArray = new ArrayList();
	
	/// <summary>
	/// Result code of the last reply. It is -1 after Reset or after any parse failure, and the
	/// parsers below treat 0 as success.
	/// </summary>
	public static int ret=-1;

	public static RMD rmd = null;


	/// <summary>
	/// Clears per-request results before each call. session and rmd are not touched, so an earlier
	/// session survives a login whose reply has a nonzero rc.
	/// </summary>
	private void Reset(){
		 good_id = null;
		
		 usersArray = new ArrayList();
		
		 rankUsersArray = new ArrayList();
		
		ret=-1;
	}
	

	public IEnumerator loginByDevNo(int gid,
	                                string	devn,
	                                int init,
	                                int himg,
	                                string name,GameObject go,string method){
		
		Debug.Log("devn:"+devn);
		
		Reset();
		
		Hashtable data=new Hashtable();
		data["gid"]=""+gid;
		data["devn"]=devn;
		// jdtm is a fixed literal, not the current time.
		data["jdtm"]="2014-10-20 10:30:30";
		data["init"]=""+init;
		data["himg"]=""+himg;
		data["name"]=name;
		data["data"]=U3dCallAndroid.extraData;
		
		string str_params = JsonMapper.ToJson(data);
		
		byte[] post_data = System.Text.Encoding.UTF8.GetBytes(str_params);
		WWW www_instance = new WWW(Server+"loginByDevNo",post_data);
		yield return www_instance;
		// On a transport error the parser is skipped, so ret stays -1 from Reset and session keeps
		// its old value.
		if (www_instance.error != null)
		{				
			Debug.Log(www_instance.error);
		}else{
			loginByDevNoRet(www_instance.text);
		}
		
		// The callback runs whether the request succeeded or failed. Both go and method may be
		// null here.
		if(go!=null && method!=null){
			go.SendMessage(method);
		}
	}
	
	
	private void loginByDevNoRet(string postRet){
		
		try{
			rmd = getRMD(postRet);

			Debug.Log(rmd.rc);
			Debug.Log(rmd.msg);
			Debug.Log(rmd.data);
			
			ret = rmd.rc;

			// Only rc 0 updates the session and the player. A missing key, or a himg or data value
			// that int.Parse or bool.Parse rejects, throws into the catch, which nulls session and
			// sets ret to -1 even though rc was 0. Player fields set before the throw keep their
			// new values.
			if(rmd.rc==0){

				JsonData jd = rmd.data;
				
				session = jd["sesn"].ToString();

				PlayerRManager.player.setPid(jd["id"].ToString());
				PlayerRManager.player.setName(jd["name"].ToString());
				PlayerRManager.player.setHead(int.Parse(jd["himg"].ToString()));

				// data must be text that bool.Parse accepts, such as "True" or "false".
				PlayerRManager.player.data = bool.Parse(jd["data"].ToString());

				PlayerRManager.player.setData(PlayerRManager.player.data);

				Debug.Log("PlayerRManager.player.data:"+PlayerRManager.player.data);

				Debug.Log("session received");
			}
			
			
		}catch(Exception e){
			Debug.Log(e.Message);
			session=null;
			ret=-1;
		}
	}

	public IEnumerator exchangeGood(string code, long gid, GameObject go,string method) {
		bool invalidSession=false;
		
		if(!invalidSession){	
			Reset();

			Hashtable data=new Hashtable();
			data["code"]=code;
			data["gid"]=""+gid;

			string str_params = JsonMapper.ToJson(data);

			byte[] post_data = System.Text.Encoding.UTF8.GetBytes(str_params);
			WWW www_instance = new WWW(Server+"exchangeGood_NS",post_data);
			yield return www_instance;
			if (www_instance.error != null)
			{				
				Debug.Log(www_instance.error);
				// The transport error is also shown to the player.
				ShowMessage.msg.showMsg(www_instance.error);
			}else{
				exchangeGoodRet(www_instance.text);
			}
			
			// Unlike loginByDevNo, go is used here without a null check, so the caller must pass a
			// GameObject.
			go.SendMessage(method);
		}
	}
	
	
	private void exchangeGoodRet(string postRet){
		
		try{
			rmd = getRMD(postRet);
			Debug.Log(rmd.rc);
			Debug.Log(rmd.msg);
			Debug.Log(rmd.data);
			
			ret = rmd.rc;
			
			if(rmd.rc==0){
				
				JsonData jd = rmd.data;

				good_id = jd["good_id"].ToString();

				Debug.Log("good_id:"+good_id);
			}
			
			
		}catch(Exception e){
			Debug.Log(e.Message);
			ret=-1;
		}

	}

	/// <summary>
	/// Builds a fresh RMD and also stores it in the static rmd. Any exception while parsing, such
	/// as bad JSON or a non-integer rc, gives rc -1 with the exception text as msg and data left
	/// unset, so callers never get an exception from here.
	/// </summary>
	private RMD getRMD(string postRet){
		rmd = new RMD();

		try{
			JsonData jsonData = JsonMapper.ToObject(postRet);
			rmd.setRc(int.Parse(jsonData["rc"].ToString()));
			rmd.setMsg(jsonData["msg"].ToString());
			rmd.setData(jsonData["data"]);
		}catch (Exception e) {
			rmd.setRc(-1);
			rmd.setMsg(e.Message);
        }

		return rmd;
	}
}
