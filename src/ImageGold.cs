/*
 * Animates an icon flying to a target. Move hides it, then after a random 0–0.5 s MoveNow shows
 * it, and Update carries it along a quadratic Bezier curve. 0.56 s later, Destroy fades it out
 * through the CanvasGroup, and DestroyNow removes it 0.2 s after that. Call SetTargetPosition
 * before Move.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ImageGold : MonoBehaviour
{
	private RectTransform rect;

	private float velocity;

	private readonly float smoothTime = 0.1f;

	private Vector3 targetPosition = Vector3.zero;

	private bool canMove;

	private bool canHide;

	private Vector3 P0;

	private Vector3 P1;

	private Vector3 P2;

	private float startTime;

	private readonly float disableTime = 0.2f;

	private CanvasGroup group;

	private void Awake()
	{
		rect = gameObject.GetComponent<RectTransform>();
		group = gameObject.GetComponent<CanvasGroup>();
	}

	private void Update()
	{
		if (canMove)
		{
			// t is elapsed × 1.5, which reaches about 0.99 at 0.66 s before the position snaps to
			// P2; for example, at 0.4 s, t = 0.6.
			if (Time.time - startTime < 0.66)
			{
				rect.position = BezierCurve(P0, P1, P2, (Time.time - startTime) * 1.5f);
			}
			else
			{
				rect.position = P2;
			}
		}
		if (canHide)
		{
			group.alpha = Mathf.SmoothDamp(group.alpha, 0f, ref velocity, smoothTime);
		}
	}

	public void SetTargetPosition(Vector3 position)
	{
		targetPosition = position;
	}

	public void Move()
	{
		gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
		float time = UnityEngine.Random.value / 2f;
		Invoke("MoveNow", time);
		P0 = rect.position;
		var vector = UnityEngine.Random.insideUnitCircle;
		// The control point sits up to 300 units from the target x and the start y in a random
		// direction, so each icon bends differently.
		P1 = new Vector3(targetPosition.x + vector.x * 300f, rect.position.y + vector.y * 300f, targetPosition.z);
		P2 = targetPosition;
	}

	public void MoveNow()
	{
		canMove = true;
		startTime = Time.time;
		gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
		Invoke("Destroy", 0.56f);
	}

	public void Destroy()
	{
		canHide = true;
		Invoke("DestroyNow", disableTime);
	}

	public void DestroyNow()
	{
		Destroy(gameObject);
	}

	//贝塞尔曲线算法 p0:起始点 p1:控制点 p2:终点 t:[0,1]
	//f(t) = (1-t)^2 * p0 + 2t(1-t) * p1 + t^2 * p2
	public Vector3 BezierCurve(Vector3 p0, Vector3 p1, Vector3 p2, float t)
	{
		return (1 - t) * (1 - t) * p0 + 2 * t * (1 - t) * p1 + t * t * p2;
	}
}
