/*
 * Starts a worker thread that gets the current Android activity and calls the Java plugin's
 * showAndroidDialog, then marks IsDone under a lock. Update, polled from the Unity thread, returns
 * true once that call has returned. OnFinished does nothing, so completion only ends the polling.
 */
using UnityEngine;
using System.Threading;
public class Dialog {

	// This is the state variable to check that we are finished.
	private bool m_IsDone = false;
	private object m_Handle = new object();
	private System.Threading.Thread m_Thread = null;
	AndroidJavaObject playerActivityContext;

	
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

	protected void ThreadFunction()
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
		
		using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			playerActivityContext=jc.GetStatic<AndroidJavaObject> ("currentActivity");
		}

		// Unlike in Connection, this call runs directly on the worker thread rather than being
		// posted through runOnUiThread.
		myObject.CallStatic<int>("showAndroidDialog",playerActivityContext);
		myObject.Dispose();
	}
	
	protected void OnFinished()
	{
		
	}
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
}
