/*
 * Keeps an orthographic camera's view matched to a target aspect by scaling orthographicSize to
 * the screen shape. Start caches the target ratio and the camera. Update recomputes only when the
 * camera's aspect differs from that cached ratio.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AspectCamera : MonoBehaviour {
	/**
	 * 固定したい縦横比
	 */
	public Vector2 aspect = new Vector2(4,3);

	[SerializeField]float sizeVal = 470;
	/**
	 * アスペクト比
	 */
	private float aspectRate;
	
	// 対象のカメラ
	private Camera _camera;
	
	// Use this for initialization
	void Start () {
		
		// 縦に対する横の比を取得 (4:3 => 1.33)
		aspectRate = aspect.x / aspect.y;
		
		_camera = GetComponent<Camera>();
		
		UpdateScreenRate();
	}
	

	void UpdateScreenRate()
	{
		float rate = (aspect.y / aspect.x);
		float screenRate = (float)Screen.height / Screen.width;

		// With a 4:3 target, rate is 0.75. On a 16:9 screen, screenRate is 0.5625, so the margin
		// is 0.75 and the size is 352.5. On a 3:4 screen, the margin is 0.5625 and the size is
		// about 835.6.
		if (rate > screenRate)
		{
			float backgroundMangin = screenRate / rate;
			
			_camera.rect = new Rect(0, 0, 1, 1);
			_camera.orthographicSize = sizeVal * backgroundMangin;
		}
		else
		{
			float backgroundMangin = rate / screenRate;

			
			_camera.rect =  new Rect(0, 0, 1, 1);
			_camera.orthographicSize = sizeVal / backgroundMangin;
		}
	}
	
	// アスペクト比が変わっていないか
	bool IsSameAspect()
	{
		_camera = GetComponent<Camera>();
		
		// The camera's width/height is compared exactly with the target ratio, not with the last
		// screen ratio.
		return _camera.aspect == aspectRate;
	}
	
	// Update is called once per frame
	void Update () {
		
		// アスペクト比が変わったのでキャッシュしている値を再計算
		if (IsSameAspect())
		{
			return;
		}
		
		UpdateScreenRate();
		_camera.ResetAspect();
	}
}
