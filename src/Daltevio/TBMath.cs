/*
 * Static 2D helpers that work in degrees. Angle differences take the shorter way round, directions
 * come from Atan2 of a position difference, and complex-number products rotate Vector2 values.
 */
using UnityEngine;

namespace Daltevio{
public struct TBMath
{
    public static float smallestAngle(float startAngle, float targetAngle)
    {
        // Wraps the start angle into (-360, 360) and keeps its sign: 370 becomes 10, -370 becomes
        // -10, and 0 stays 0.
        if (startAngle > 0) {
            startAngle = Mathf.Repeat(startAngle, 360);
        } else {
            startAngle = -Mathf.Repeat(-startAngle, 360);
        }
        var fixedTargetAngle1 = targetAngle - startAngle;
        // Folds the difference once toward [-180, 180]: a start of 10 and a target of 350 give
        // 340, which becomes -20.
        if (fixedTargetAngle1 > 180) fixedTargetAngle1 -= 360;
        if (fixedTargetAngle1 < -180) fixedTargetAngle1 += 360;
        return fixedTargetAngle1; // This is the shortest way.
    }

    public static float dampenAngleTowards(float startAngle, float targetAngle, float dt, float speed ){

		float smallestAngleApart = smallestAngle( startAngle, targetAngle);

		// Moves the start by the fraction dt*speed of the short-way difference: a difference of 40
		// with dt 0.02 and speed 5 gives a 4 degree step.
		return (startAngle + ((smallestAngleApart) * dt * speed));
	}

	//Transforms to vector2 to make a little neater
	public static Vector2 gameObjectPosition( GameObject obj ){
		return (Vector2)obj.transform.position;
	}
    
    public static float angleOfVector (Vector2 v) {
        // Atan2 gives degrees in (-180, 180], counterclockwise from +x.
        return Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
    }

    public static Vector2 vectorForAngle (float a) {   
        a *= Mathf.Deg2Rad;
        return new Vector2(Mathf.Cos(a), Mathf.Sin(a));
    }

    /// <summary>
    /// Gives the direction of the line from src to dest, not the angle between two vectors; z is
    /// dropped when the difference becomes a Vector2.
    /// </summary>
    public static float angleBetweenVectors (Vector3 src, Vector3 dest) {
        var vec = dest - src;
        return TBMath.angleOfVector(vec);
    }

     public static float angleBetweenObjects(GameObject one, GameObject two){
     	Vector2 poslhs = TBMath.gameObjectPosition(one),
     			posrhs = TBMath.gameObjectPosition(two);
        return TBMath.angleBetweenVectors(poslhs, posrhs);
    }

	//this one is important, where tweens are heading
    public static Vector2 vectorBetweenObjects(GameObject one, GameObject two){
    	Vector2 endPos 	 = new Vector2( two.transform.position.x, two.transform.position.y),
				startPos = new Vector2( one.transform.position.x, one.transform.position.y);
		return endPos - startPos;
    }

    public static float normalizeAngle(float angle)
    {
        if (angle < 0 || angle > 360) {
            // Maps an out-of-range angle to |360 - |angle||: -30 gives 330 and 400 gives 40, but
            // only one turn is taken off, so 800 gives 440.
            return Mathf.Abs(360.0f - Mathf.Abs(angle));
        }
        else return angle;
    }

    public static Vector2 vectorPerp (Vector2 v) {
        return new Vector2(-v.y, v.x);
    }

    public static Vector2 vectorRotate (Vector2 v1, Vector2 v2) {
        // Treats the vectors as complex numbers and multiplies v1 by v2, so a unit v2 at angle a
        // rotates v1 by a; vectorUnrotate multiplies by the conjugate of v2 and undoes it.
        return new Vector2(v1.x * v2.x - v1.y * v2.y, v1.x * v2.y + v1.y * v2.x);
    }

    public static Vector2 vectorUnrotate (Vector2 v1, Vector2 v2) {
        return new Vector2(v1.x * v2.x + v1.y * v2.y, v1.y * v2.x - v1.x * v2.y);
    }

}
} // end of namespace
