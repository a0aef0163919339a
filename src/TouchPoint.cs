using UnityEngine;

/// <summary>
/// A touch area in the 600x1024 reference space, y from the bottom of the screen.
/// </summary>
public class TouchPoint {
	public Vector2 startPoint;
	public Vector2 endPoint;

	public TouchPoint(float startX,float startY,float endX,float endY){
		startPoint = new Vector2(startX,startY);
		endPoint = new Vector2(endX,endY);
	}
}
