/*
 * Draws a growing ring arc whose sweep angle advances by 90 degrees per second and wraps at 360.
 * Each frame the mesh is rebuilt as a strip of quads between radius 5 and radius 6 in the XY
 * plane. Start must add the MeshFilter and renderer before Update assigns the mesh.
 */
using UnityEngine;

public class CircleMesh : MonoBehaviour {
	private static int SLICE_ANGLE = 5; 
	public Material mat;
	private MeshFilter _circleMeshFilter;
	private MeshRenderer _circleMeshRenderer;
	private Mesh _circleMesh;

	private Vector3[] _circleVertices;
	private Vector2[] _circleUV;
	private Color[] _circleColor;
	private int[] _circleIndex;

	private float _angle = 0;
	// Use this for initialization
	void Start () {
		_circleMeshFilter = (MeshFilter)gameObject.AddComponent (typeof(MeshFilter));
		_circleMeshRenderer = (MeshRenderer)gameObject.AddComponent (typeof(MeshRenderer));
		gameObject.renderer.material = mat; 
		_circleMesh = new Mesh ();
	}
	
	// Update is called once per frame
	void Update () {
		_angle +=Time.deltaTime * 90;
		_angle = _angle % 360;
		// One vertex pair per 5 degrees plus the starting edge: 47 degrees gives 47/5 = 9, so 10
		// pairs, 20 vertices and 9 quads using 54 indices. Below 5 degrees there is a single pair
		// and no triangles.
		int slices = (int)_angle;
		slices /= SLICE_ANGLE;
		slices ++;

		//创建网格占用的数据
		_circleVertices = new Vector3[slices * 2];
		_circleUV = new Vector2[slices * 2];
		_circleColor = new Color[slices * 2];
		_circleIndex = new int[(slices - 1) * 2 * 3];

		for(int i = 0; i < slices; i++)
		{     
			//根据 slices 计算 每个断正弦余弦
			float ii = i * SLICE_ANGLE * Mathf.Deg2Rad;
			float inCos = 5 * Mathf.Cos(ii);
			float outCos = 6 * Mathf.Cos(ii);

			float inSin = 5 * Mathf.Sin(ii);
			float outSin = 6 * Mathf.Sin(ii);

			// Even indices are outer-edge vertices and odd ones are inner-edge vertices.
			_circleVertices[i * 2] = new Vector3(outCos,outSin,0);
			_circleVertices[i * 2 + 1] = new Vector3(inCos,inSin,0);
			
			_circleColor[i * 2] = Color.white; 
			_circleColor[i * 2 + 1] = Color.white; 

			//一个三角形line 的最少点数是2 
			float UVSlices = (float)(1.0 / (slices - 1));
			// U runs from 1 at the start of the arc down to 0 at its end; v is 1 on the outer edge
			// and 0 on the inner.
			_circleUV[i * 2] = new Vector2(1 - i * UVSlices, 1);
			_circleUV[i * 2 + 1] = new Vector2(1 - i * UVSlices, 0);
			 
		}

		for(int i = 0; i < slices - 1; i++)
		{
			// Each quad is two triangles that share the edge from vertex i*2+1 to vertex i*2+2.
			_circleIndex[6 * i] = i * 2;
			_circleIndex[6 * i + 1] = i * 2 + 1;
			_circleIndex[6 * i + 2] = i * 2 + 2;
			_circleIndex[6 * i + 3] = i * 2 + 2;
			_circleIndex[6 * i + 4] = i * 2 + 1;
			_circleIndex[6 * i + 5] = i * 2 + 3;
		}
		//组装网格 
		_circleMesh.Clear ();
		_circleMesh.vertices = _circleVertices;
		_circleMesh.colors = _circleColor;
		_circleMesh.uv = _circleUV;
		_circleMesh.triangles = _circleIndex;
		_circleMeshFilter.mesh = _circleMesh;
	} 

	private void pauseTime()
	{
		// Toggles only between normal speed and paused, with a small tolerance; any other time
		// scale is left as it is.
		if (Time.timeScale <= 1.001 && Time.timeScale > .999)
		{
			Time.timeScale = 0;
			return;
		}
		if (Time.timeScale <0.001 && Time.timeScale > -0.001)
		{
			Time.timeScale = 1;
			return;
		}
	}

	void OnApplicationFocus(bool focus) {
		Debug.LogWarning ("&YYYYYY   " + focus);
	}
	
}
