/*
 * Runs a connectivity probe on a worker thread and reports the result through Android dialogs.
 * Start launches a thread that fetches the first characters of a fixed web page and then sets
 * IsDone under a lock. The Unity thread polls Update. On completion, Update copies the flag into
 * mainMenuScript and posts runOnUiThread to the Android activity. That runnable picks the dialog,
 * show-progress or hide-progress call from the static mainMenuScript.callType, read at the moment
 * the UI thread runs it.
 */
using System;
using UnityEngine;
using System.Threading;
//isolate thread task 
public class Connection {

	// This is the state variable to check that we are finished.
	private bool m_IsDone = false;
	private object m_Handle = new object();
	private System.Threading.Thread m_Thread = null;
	public  bool connected=false;
	AndroidJavaObject playerActivityContext;

	
	/// <summary>
	/// The worker thread writes this flag and the Unity thread reads it, so both sides go through
	/// the m_Handle lock.
	/// </summary>
	public bool IsDone
	{
		get
		{
			bool tmp;
			lock(m_Handle)
			{
				tmp = m_IsDone;
			}
			return tmp;
		}
		set
		{
			lock(m_Handle)
			{
				m_IsDone = value;
			}
		}
	}

	public virtual void Start()
	{
		m_Thread = new System.Threading.Thread(Run);
		m_Thread.Start();
	}
	public virtual void Abort()
	{
		m_Thread.Abort();
	}

	//загружает веб-страницу, чтобы проверить, есть ли интернет
	protected void ThreadFunction()
	{
		string result;
		result=GetHtmlFromUri("http://google.com");

		// An empty result, which any failure in GetHtmlFromUri produces, sets connected to true.
		// Finding the marker string sets it to false.
		if(result==String.Empty)//страницу загрузить не удалось
		{
			connected = true;
		}
		else
		{
			if(result.Contains("schema.org/WebPage")) //загружена ожидаемая страница
			{
				connected = false;
			}
			else
			{
				//загружена другая страница, например портал авторизации
				connected = true;
			}
		}
	}
	
	//!отобразить результат
	//!в потоке юнити всегда
	
	protected void OnFinished()
	{
		// connected becomes the visibility flag of the connection window, so true here shows that
		// window.
		mainMenuScript.connectionWindowIsVisible=connected;
		
		// This is set before posting, so the runnable below takes the hide-progress branch.
		mainMenuScript.callType=2;//скрыть окно загрузки
		
		
		using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			playerActivityContext=jc.GetStatic<AndroidJavaObject> ("currentActivity");
		}
		//run java task
		playerActivityContext.Call("runOnUiThread",new AndroidJavaRunnable(runOnUiThread));

	}
	
	void runOnUiThread()
	{
		if(mainMenuScript.callType==0)
		{
		AndroidJNIHelper.debug= true;
		AndroidJavaClass myObject = new AndroidJavaClass("com.gardero.dialogboxforunity.Dialog");
		
		if(myObject!=null)
		{
			Debug.LogError("Alright!");
		}
		else
		{
			Debug.LogError("Fucken shit!");
		}
		
		Debug.Log("I'm running on the Java UI thread!");
		myObject.CallStatic<int>("showAndroidDialog",playerActivityContext);
		myObject.Dispose();
		}
		
		if(mainMenuScript.callType==1)
		{
			showProgressOnUiThread();
		}
		if(mainMenuScript.callType==2)
		{
			hideProgressOnUiThread();
		}

	}
	
	void showProgressOnUiThread()
	{
		AndroidJNIHelper.debug= true;
		AndroidJavaClass myObject = new AndroidJavaClass("com.gardero.dialogboxforunity.Dialog");
		
		if(myObject!=null)
		{
			Debug.LogError("Alright!");
		}
		else
		{
			Debug.LogError("Fucken shit!");
		}
		Debug.Log("I'm running on the Java UI thread!");
		myObject.CallStatic<int>("showProgressDialog",playerActivityContext);
		myObject.Dispose();

	}
	
	void hideProgressOnUiThread()
	{
		AndroidJNIHelper.debug= true;
		AndroidJavaClass myObject = new AndroidJavaClass("com.gardero.dialogboxforunity.Dialog");
		
		if(myObject!=null)
		{
			Debug.LogError("Alright!");
		}
		else
		{
			Debug.LogError("Fucken shit!");
		}
		
		Debug.Log("I'm running on the Java UI thread!");
		myObject.CallStatic<int>("hideProgressDialog",playerActivityContext);
		myObject.Dispose();

	}
	
	/// <summary>
	/// IsDone is never reset, so every Update call after completion runs OnFinished again. Callers
	/// stop polling once this returns true.
	/// </summary>
	public virtual bool Update()
	{
		if(IsDone)
		{
			OnFinished();
			return true;
		}
		return false;
	}


	private void Run()
	{
		ThreadFunction();
		IsDone = true;
	}

	public string GetHtmlFromUri(string resource)
	{
		string html = String.Empty;
		

		System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(resource);
		try
		{
			using (System.Net.HttpWebResponse resp = (System.Net.HttpWebResponse)req.GetResponse())
			{
				// Only status codes 200 to 298 count as success. Any other code, or any exception
				// from the request, yields an empty string.
				bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
				if (isSuccess)
				{
					using (System.IO.StreamReader reader = new System.IO.StreamReader(resp.GetResponseStream()))
					{
						//We are limiting the array to 80 so we don't have
						//to parse the entire html document feel free to 
						//adjust (probably stay under 300)
						char[] cs = new char[80];
						reader.Read(cs, 0, cs.Length);
						foreach(char ch in cs)
						{
							html +=ch;
						}
					}
				}
			}
		}
		catch
		{
			return String.Empty;
		}
		return html;
	}
	
	
}
