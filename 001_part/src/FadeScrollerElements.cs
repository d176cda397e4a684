/*
 * Each frame while the scroller is enabled, it measures every element's position along the scroll
 * axis in the scroller's local space. It then feeds that element's MaterialColorTransitionGroup a
 * blend based on how far the element lies outside fadeBoundaries.
 */
using UnityEngine;

public class FadeScrollerElements : MonoBehaviour
{
	public Scroller             scroller;
	public GameObject[]			elements;
	public Vector2				fadeBoundaries;
	public float                totalFadeDistance = 1;
	
	private Transform[]							transforms;
	private MaterialColorTransitionGroup[]		mctGroups;
	
	void Start()
	{
		transforms = new Transform[elements.Length];
		mctGroups = new MaterialColorTransitionGroup[elements.Length];
		
		for (int i = 0; i < elements.Length; i++)
		{
			transforms[i] = elements[i].transform;
			mctGroups[i] = elements[i].GetComponent<MaterialColorTransitionGroup>();
		}
	}
	
	void Update()
	{
		if (scroller.enabled)
		{
			for (int i = 0; i < elements.Length; i++)
			{
				float posValue = 0;
				
				if (scroller.scrollDirection == ScrollDirection.horizontal)
				{
					posValue = scroller.transform.InverseTransformPoint(elements[i].transform.position).x;
				}
				else
				{
					posValue = scroller.transform.InverseTransformPoint(elements[i].transform.position).y;
				}
				
				// Inside the boundaries, endpoints included, SetInbetweenColor(1, 0, 1) is used.
				// Outside, the blend is the distance past the nearer boundary divided by
				// totalFadeDistance: bounds (-2, 2), total distance 1 and position 2.5 give 0.5.
				float distance = 0;
				
				if (posValue < fadeBoundaries.x)
				{
					distance = Mathf.Abs(posValue - fadeBoundaries.x);
				}
				else if (posValue > fadeBoundaries.y)
				{
					distance = Mathf.Abs(posValue - fadeBoundaries.y);
				}
				else
				{
					mctGroups[i].SetInbetweenColor(1, 0, 1);
				}
				
				if (distance != 0)
				{
					float percentage = distance / totalFadeDistance;
					
					mctGroups[i].SetInbetweenColor(0, 1, percentage);
				}
			}
		}
	}
}
