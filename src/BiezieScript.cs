using UnityEngine;

public class BiezieScript : MonoBehaviour
{
	public Transform[] massNodesBiezie;//в соотвествии с массивом задаются ключевые точки
	
	private float a,b,c,d;//коэффициенты полинома третьего порядка
	
	void Start ()
	{
		
	}
	
	//функция определяет координату точки в графе по ключу massNodes 
	public Vector3 getPos(float t)
	{
		Vector3 p;
		// Cubic Bezier in Bernstein form; needs at least four nodes, and t is expected in 0..1,
		// where t=0 gives node 0 and t=1 gives node 3.
		p = massNodesBiezie[0].position*(Mathf.Pow(1f-t,3))	+
			3*massNodesBiezie[1].position*t*(Mathf.Pow(1f-t,2))	+
			3*massNodesBiezie[2].position*t*t*(1f-t)+
			massNodesBiezie[3].position*t*t*t;
		
		return p;
	}
	
	//функция определяет касательную к кривой в точке t
	public Vector3 getDir(float t)
	{
		// First derivative of getPos; its length is speed along t, not a unit vector.
		return 3*(-Mathf.Pow(1f-t,2)*massNodesBiezie[0].position +
					(1f-t)*(1f-3*t)*massNodesBiezie[1].position+
					t*(2-3*t)*massNodesBiezie[2].position+
					t*t*massNodesBiezie[3].position);
	}

	public Vector3 getAcc(float t)
	{
		// Second derivative of getPos, used as curvature or acceleration along t.
		return 6*((1-t)*massNodesBiezie[0].position+
				  (3*t-2)*massNodesBiezie[1].position+
				  (1-3*t)*massNodesBiezie[2].position+
				  t*massNodesBiezie[3].position);
	}
		
	//функция рисует ключи графа 
	public void OnDrawGizmos()
	{
		// Guards against missing nodes while editing, but an array shorter than four still throws
		// on the index.
		if((massNodesBiezie!=null) &&
			(massNodesBiezie[0] !=null) &&
			(massNodesBiezie[1] !=null) &&
			(massNodesBiezie[2] !=null) &&
			(massNodesBiezie[3] !=null))
		{
			Gizmos.color= Color.green;
			for(int i=1; i<50;i++)
			{
				// 49 segments join 50 samples: i=1 draws t 0 to 1/49, i=49 ends at t=1.
				float t=(i-1)/49f;
				float t2= i/49f;
				Gizmos.DrawLine(getPos(t),getPos(t2));
			}
		}
	}
}
