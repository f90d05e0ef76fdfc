/*
 * Spins a wheel transform about its z axis so it stops on a drawn prize slot. Start splits 360
 * degrees evenly across the prize entries. startRotation or startRotationImmediate maps
 * drawnNumber through gameItemNumber to a slot and builds a target of whole turns plus that slot's
 * offset. The SpinTheWheel coroutine then eases toward the target using the first animation curve
 * and finally snaps to the exact angle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Galnevio;


public class SpinWheelnew : MonoBehaviour
{
	public List<int> prize;
	public List<AnimationCurve> animationCurves;
	float anglePerItem;
	public int randomTime;
	int itemNumber;
	public int[] gameItemNumber;
	public int drawnNumber;
	float maxAngle;
	
	public float secondsPerTurn;

	public bool plus=true;
	void Start()
	{
		anglePerItem = 360f / prize.Count;	} 
	void WheelSpin()
	{
       


	} 
	public void startRotation(string number,int wheelIndex)
	{
        
        itemNumber=gameItemNumber[drawnNumber];
		if(plus)
		{
            
          
            // With 10 prizes (36 degrees each), randomTime 3 and itemNumber 4, the target is 1080
            // + 144 = 1224 degrees; the negative branch gives -1080 + 144 = -936, spinning the
            // other way.
            maxAngle = 360 * randomTime + itemNumber * anglePerItem;

        }
		else
		{
           

            maxAngle = -360 * randomTime + itemNumber * anglePerItem	;
		}
		
       
        StartCoroutine(SpinTheWheel(secondsPerTurn*randomTime, maxAngle,number,wheelIndex));
        

    }
	
	public void startRotationImmediate(string number,int wheelIndex)
	{
        
        itemNumber=gameItemNumber[drawnNumber];
		if(plus)
		{
            
          
            maxAngle = 360 * randomTime + itemNumber * anglePerItem;

        }
		else
		{
           

            maxAngle = -360 * randomTime + itemNumber * anglePerItem	;
		}
		
      // A zero duration skips the easing loop entirely, so the wheel jumps straight to the target
      // angle.
      StartCoroutine(SpinTheWheel(0f, maxAngle, number, wheelIndex));


    }
  
    IEnumerator SpinTheWheel(float time, float maxAngle, string number, int wheelIndex)
    {
        float timer = 0.0f;
        float startAngle = transform.eulerAngles.z;
        // Turns the target into a delta from the current z, so the curve's 0-to-1 output covers
        // only the remaining rotation and the sum lands on the target.
        maxAngle -= startAngle;

        int animationCurveNumber=0;
        while (timer < time)
        {
            float angle = maxAngle * animationCurves[animationCurveNumber].Evaluate(timer / time);
            transform.eulerAngles = new Vector3(0.0f, 0.0f, angle + startAngle);

            timer += Time.deltaTime;

            yield return 0;

        }
        transform.eulerAngles = new Vector3(0.0f, 0.0f, maxAngle + startAngle);
    }
}
