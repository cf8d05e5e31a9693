using UnityEngine;

/// <summary>
/// Follows the finger from Restart and records its gesture; once the touch ends, a round closed
/// stroke becomes a portal, another closed one a reflector, and an open one is repeated, one
/// vector a fixed step, until the drop leaves the screen or hits an obstacle.
/// </summary>
public class DropMain : MonoBehaviour
{
	public enum DropState
	{
		Idle,
		ReceivingGesture,
		MovingGesture,
	}

	public event System.Action ObstacleHitEvent;
	public event System.Action<DropMain> BecamePortalEvent;
	public event System.Action<PortalMain, DropMain> PortalEnterEvent;

	public DropState dropState;
	public Gesture gesture;

	private TKTouch touch;
	private Vector2 lastPoint;
	private int vecIndex;
	// Where the gesture's screen x and y point in the world; reflectors mirror them.
	private Vector3 xAxis;
	private Vector3 yAxis;
	private bool leavingPortal;
	private bool isBlack;
	private Color myColor;
	private TrailsController trails;
	private GestureSound gestureSound;

	void Awake ()
	{
		tag = "Drop";
		collider.isTrigger = true;
		// It moves only in the screen plane.
		rigidbody.useGravity = false;
		myColor = renderer.material.color;
		trails = GetComponent<TrailsController>();
		gestureSound = GetComponent<GestureSound>();
	}

	public void Restart (TKTouch _touch)
	{
		touch = _touch;
		lastPoint = touch.position;
		gesture = new Gesture(new Vector3(lastPoint.x, lastPoint.y, 0));
		Vector3 pos = ScreenHelper.Instance.ScreenPosToCamPos(lastPoint.x, lastPoint.y);
		transform.position = new Vector3(pos.x, transform.position.y, pos.z);
		rigidbody.velocity = Vector3.zero;
		xAxis = Vector3.right;
		yAxis = Vector3.forward;
		vecIndex = 0;
		leavingPortal = false;
		isBlack = false;
		renderer.material.color = myColor;
		dropState = DropState.ReceivingGesture;

		trails.Enable();
		// GestureSound starts the wind loop on this object when it is made; a pooled drop is not
		// made again, so the loop that Die stopped plays again here.
		audio.Play();
	}

	void FixedUpdate ()
	{
		if (dropState == DropState.ReceivingGesture)
		{
			// The finger's move in this step is the gesture's next vector, and the drop makes it too.
			Vector2 move = touch.position - lastPoint;
			lastPoint = touch.position;
			gesture.AddPoint(lastPoint);
			rigidbody.velocity = new Vector3(move.x, 0, move.y) / Time.fixedDeltaTime;
			if (touch.phase == TouchPhase.Ended)
			{
				GestureDone();
			}
		}
		else if (dropState == DropState.MovingGesture)
		{
			if (!isBlack && !ScreenHelper.Instance.IsOnScreen(transform.position))
			{
				Die();
				return;
			}
			rigidbody.velocity = StepVector(vecIndex) / Time.fixedDeltaTime;
			vecIndex = (vecIndex + 1) % gesture.vecCount;
		}
	}

	void GestureDone ()
	{
		touch = null;
		GestureShapeRecognizer.GestureShape shape = gesture.GetShape();
		if (shape == GestureShapeRecognizer.GestureShape.NONE)
		{
			if (GestureReceived())
			{
				SnapMatrix.Instance.AlignGesture(gesture, new Vector2(transform.position.x, transform.position.z));
				dropState = DropState.MovingGesture;
			}
			else
			{
				Die();
			}
			return;
		}

		dropState = DropState.Idle;
		rigidbody.velocity = Vector3.zero;
		if (shape == GestureShapeRecognizer.GestureShape.PORTAL)
		{
			if (BecamePortalEvent != null)
				BecamePortalEvent(this);
		}
		else
		{
			// The drop stays with its reflector, which kills it when it goes; its trail keeps the
			// outline drawn until then.
			new GameObject("Reflector").AddComponent<Reflector>().CreateReflector(this);
			trails.SetLifetime(Mathf.Infinity);
		}
	}

	public void DetachFromCurrent ()
	{
		if (dropState == DropState.ReceivingGesture)
		{
			GestureDone();
		}
	}

	/// <summary>
	/// The stroke is at least as long as the shortest one the shape recognizer accepts.
	/// </summary>
	public bool GestureReceived ()
	{
		return gesture.GetGestureSize(true).magnitude >= GestureShapeRecognizer.MIN_VALID_GESTURE_LEN;
	}

	void OnTriggerEnter (Collider other)
	{
		if (dropState != DropState.MovingGesture)
			return;

		if (other.tag == "Obstacle")
		{
			if (ObstacleHitEvent != null)
				ObstacleHitEvent();
			Die();
		}
		else if (other.tag == "Portal")
		{
			// The portal it has just come out of is not entered.
			if (leavingPortal)
				leavingPortal = false;
			else if (PortalEnterEvent != null)
				PortalEnterEvent(other.GetComponent<PortalMain>(), this);
		}
		else if (other.tag == "Reflector")
		{
			Bounce(other.GetComponent<Reflector>());
		}
	}

	/// <summary>
	/// Mirrors the drop's motion from now on about the reflector's outline edge nearest to it.
	/// </summary>
	void Bounce (Reflector _reflector)
	{
		Vector2[] poly = _reflector.gesture.Get2DPolygon();
		Vector2 pos = new Vector2(transform.position.x, transform.position.z);
		Vector3 normal = Vector3.zero;
		float nearest = Mathf.Infinity;
		for (int i = 0; i < poly.Length; i++)
		{
			Vector2 edge = poly[(i + 1) % poly.Length] - poly[i];
			float t = Mathf.Clamp01(Vector2.Dot(pos - poly[i], edge) / edge.sqrMagnitude);
			float dist = (poly[i] + edge * t - pos).sqrMagnitude;
			if (dist < nearest)
			{
				nearest = dist;
				normal = new Vector3(-edge.y, 0, edge.x).normalized;
			}
		}
		xAxis = Vector3.Reflect(xAxis, normal);
		yAxis = Vector3.Reflect(yAxis, normal);
	}

	public void ExitPortal (Vector3 _pos)
	{
		transform.position = new Vector3(_pos.x, transform.position.y, _pos.z);
		trails.JumpTo(transform.position + new Vector3(0, 0.5f, 0));
		leavingPortal = true;
	}

	public void Die ()
	{
		dropState = DropState.Idle;
		rigidbody.velocity = Vector3.zero;
		trails.DieAll();
		gestureSound.StopSound();
		PoolManager.Despawn(gameObject);
	}

	/// <summary>
	/// Black, and no longer dying off screen.
	/// </summary>
	public void GoToBlack ()
	{
		isBlack = true;
		renderer.material.color = Color.black;
	}

	public Vector3 GetPositionAfterPoints (int _points)
	{
		Vector3 pos = transform.position;
		for (int i = 0; i < _points; i++)
		{
			pos += StepVector((vecIndex + i) % gesture.vecCount);
		}
		return pos;
	}

	Vector3 StepVector (int _index)
	{
		return xAxis * gesture.gVectors[_index].x + yAxis * gesture.gVectors[_index].y;
	}
}
