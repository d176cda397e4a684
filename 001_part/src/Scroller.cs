/*
 * Drives a one-axis scrolling list by moving an anchor transform under mouse or touch drags, then
 * either letting it coast with decaying speed or easing it onto a node. LateUpdate runs a state
 * machine: a press inside the TouchArea enters touched, dragging moves the anchor from its
 * press-time position, and release leads to afterTouch coasting or lerpingToTargetPos. The ThenEnd
 * variants finish in idle, which disables the component. Centering node i means setting the
 * anchor's axis to minus that node's local coordinate, and scroll limits come from the nodes'
 * extremes or from manualScrollLimits.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Scroller : MonoBehaviour 
{
		public bool runAtStart = false;
		public bool isTimescaleIndependent = false;
		public Transform anchor;
		public float centerLerpSpeed = 10f;
		public bool alwaysCenterNearestNode;
		public float buttonPressThresholdFromCenter = .1f;
		public event System.Action<int> ScrollerCloserToNewNodeEvent;

		public int pixelToWorldUnitRatio = 50;

		public float initialAccelerationMultiply = 2f;
		public float decelerationDamping = 1f;
		private float targetPosition;
		/// <summary>
		/// An axis acceleration above this magnitude counts as a flick: it targets the next node
		/// over instead of the nearest, and still plays the slide sound after a touch.
		/// </summary>
		private float minAccelToForceNextTarget = 3f;

		public Transform[] nodes;
		public Vector2 manualScrollLimits;
		/// <summary>
		/// Horizontally x is the upper bound and y the lower; vertically x is the lower and y the
		/// upper, as KeepWithinLimits reads them.
		/// </summary>
		private Vector2 scrollLimits;

		public TouchArea touchArea;

		public ScrollDirection scrollDirection;

		private ScrollerState scrollState;
		private Vector3 startAnchorPos;
		private Vector2 afterTouchAcceleration;
		private float afterTouchLerpTimer;
		private float deceleration;

		public AudioClip onSlideAudioClip;

		void Awake()
		{
			if(touchArea == null)
			{
				touchArea = gameObject.GetComponent<TouchArea>();

				if(touchArea == null)
					touchArea = gameObject.AddComponent<TouchArea>();
			}

			if(anchor == null)
			{
				// A blank object is created, copied at this object's pose and destroyed at once,
				// leaving only the copy as the anchor child.
				GameObject anchorTemplate = new GameObject();
				GameObject anchorObject = (GameObject)Instantiate(anchorTemplate, transform.position, transform.rotation);
				DestroyImmediate(anchorTemplate);
				anchor = anchorObject.transform;
				anchor.transform.parent = transform;
				anchor.name = gameObject.name + " anchor";
			}

			CalculateScrollLimits();
		}

		void Start()
		{
			if(runAtStart)
				scrollState = ScrollerState.awaitingInput;
		}

		void ChangeScrollerState(ScrollerState inScrollerState)
		{
			// Every state change sets enabled, so only idle stops LateUpdate; leaving idle needs
			// an outside call such as StartScroller.
			if(inScrollerState == ScrollerState.idle)
				enabled = false;
			else
				enabled = true;

			switch(inScrollerState)
			{
				case ScrollerState.lerpingToTargetPos:
					// The clip plays on entering lerpingToTargetPos, except when coming straight
					// from touched with a release slower than minAccelToForceNextTarget.
					if(scrollState != ScrollerState.touched || Mathf.Abs(TouchAcceleration.inst.GetTouchAcceleration()[(int)scrollDirection]) > minAccelToForceNextTarget)
					{
						if(onSlideAudioClip != null)
						{
							audio.clip = onSlideAudioClip;
							audio.Play();
						}
					}
					break;
			}

			scrollState = inScrollerState;
		}

		// the frame's time, in real seconds if the scroller is timescale independent
		float deltaTime
		{
			get { return isTimescaleIndependent ? TimescaleIndependent.inst.deltaTime : Time.deltaTime; }
		}

		void LateUpdate()
		{

			// A press interrupts coasting or easing but not the ThenEnd states, so a scroller told
			// to stop ignores touches until it ends.
			if(scrollState == ScrollerState.awaitingInput
				|| scrollState == ScrollerState.afterTouch
				|| scrollState == ScrollerState.lerpingToTargetPos)
			{
				if(Input.GetMouseButtonDown(0))
				{
					if(touchArea != null)
					{
						if(touchArea.IsInsideTouchArea(Input.mousePosition))
							StartScrolling();
					}
					else
					{
						StartScrolling();
					}
				}
			}

			if(scrollState == ScrollerState.touched
				|| scrollState == ScrollerState.userScrolling)
			{
				if(Input.GetMouseButton(0))
				{
					if(scrollState == ScrollerState.touched)
					{
						// The state stays touched until the drag passes 1% of the screen along the
						// axis; until then HasScrollerMoved is false and IsValidButtonTouch can
						// accept a tap.
						if(Mathf.Abs((TouchDistance.inst.GetTouchDistanceAsScreenPercentage()[(int)scrollDirection])) > 0.01f)
						{
							ChangeScrollerState(ScrollerState.userScrolling);
						}
					}

					if(scrollDirection == ScrollDirection.horizontal)
					{
						// The anchor follows the finger directly, as press-time position plus the
						// converted drag, with no clamping while dragging.
						anchor.localPosition = new Vector3(TouchDistance.inst.GetTouchDistanceToWorldDistance(
						pixelToWorldUnitRatio).x + startAnchorPos.x,
						anchor.localPosition.y,
						anchor.localPosition.z);
					}
					else
					{
						anchor.localPosition = new Vector3(anchor.localPosition.x,
						TouchDistance.inst.GetTouchDistanceToWorldDistance(pixelToWorldUnitRatio).y + startAnchorPos.y,
						anchor.localPosition.z);
					}

					CheckCloserToNewNode();
				}
				else
				{
					UserLiftedFinger();
				}
			}

			if(scrollState == ScrollerState.afterTouch
			   || scrollState == ScrollerState.afterTouchThenEnd)
			{
				// Coasting adds velocity times frame time, then lerps the velocity toward zero by
				// afterTouchLerpTimer, which grows each second by deceleration; the slowdown
				// speeds up, and once the factor reaches 1 the velocity is zero.
				Vector2 frameAcceleration = afterTouchAcceleration * deltaTime;
				
				anchor.localPosition = new Vector3(anchor.localPosition.x + frameAcceleration.x,
				                                  anchor.localPosition.y + frameAcceleration.y,
				                                  anchor.localPosition.z);
				
				afterTouchAcceleration = Vector2.Lerp(afterTouchAcceleration, new Vector2(0,0), afterTouchLerpTimer);
				
				afterTouchLerpTimer += (deceleration * deltaTime);

				// Coasting past a limit switches to easing back inside; LerpToNearestNode keeps
				// the ThenEnd variant.
				if(anchor.localPosition != KeepWithinLimits(anchor.localPosition))
				{
					LerpToNearestNode();
				}

				CheckCloserToNewNode();
				ReachedTargetCheck();
			}

			if(scrollState == ScrollerState.lerpingToTargetPos
				|| scrollState == ScrollerState.lerpToTargetThenEnd)
			{
				if(scrollDirection == ScrollDirection.horizontal)
				{
					// Each frame closes deltaTime * centerLerpSpeed of the gap; at 60 frames per
					// second and the default 10, that is one sixth.
					anchor.localPosition = new Vector3(
					Mathf.Lerp(anchor.localPosition.x, targetPosition, deltaTime * centerLerpSpeed),
					anchor.localPosition.y,
					anchor.localPosition.z);
				}
				else
				{
					anchor.localPosition = new Vector3(anchor.localPosition.x,
					                                   Mathf.Lerp(anchor.localPosition.y, targetPosition, deltaTime * centerLerpSpeed),
					                                   anchor.localPosition.z);
				}

					// Within 0.01 of the target the anchor is snapped exactly onto it;
					// ReachedTargetCheck repeats this test and then changes state.
					if(Mathf.Abs(anchor.localPosition[(int)scrollDirection] - targetPosition) < 0.01)
					{
						if(scrollDirection == ScrollDirection.horizontal)
						{
							anchor.localPosition = new Vector3(targetPosition,
							 anchor.localPosition.y,
							 anchor.localPosition.z);
						}
						else
						{
							anchor.localPosition = new Vector3(anchor.localPosition.x,
						 targetPosition,
						 anchor.localPosition.z);
						}
					}


				CheckCloserToNewNode();
				ReachedTargetCheck();

			}
		}

		public void StartScroller()
		{
			ChangeScrollerState(ScrollerState.awaitingInput);
		}

		public void StopScroller()
		{
			// Stop the scroller at nearest node if the scroller is a list
			if(scrollState == ScrollerState.afterTouch)
			{
				// A coasting scroller finishes its coast before going idle; otherwise it eases to
				// a node first, or stops at once when there are no nodes.
				ChangeScrollerState(ScrollerState.afterTouchThenEnd);
			}
			else
			{
				if(nodes.Length>0)
				{
					LerpToNearestNode();
					ChangeScrollerState(ScrollerState.lerpToTargetThenEnd);
				}
				else
				{
					ChangeScrollerState(ScrollerState.idle);
				}
			}
		}

		/// <summary>
		/// Starts at 0, so the event does not fire for node 0 until another node has been nearest.
		/// </summary>
		private int lastClosestNode;

		private void CheckCloserToNewNode()
		{
			int closestNode = GetNearestNode();

			// Runs every frame of dragging, coasting and easing, but fires the event only when the
			// nearest index changes.
			if(closestNode != lastClosestNode)
			{
				lastClosestNode = closestNode;

				if(ScrollerCloserToNewNodeEvent != null)
				{
					ScrollerCloserToNewNodeEvent(closestNode);
				}

			}

		}

		private void ReachedTargetCheck()
		{
			// If the animation to the target position has reached it's destination
			if(scrollState == ScrollerState.lerpingToTargetPos
				|| scrollState == ScrollerState.lerpToTargetThenEnd)
			{
				if(Mathf.Abs(anchor.localPosition[(int)scrollDirection] - targetPosition) < 0.01)
				{			
					if(scrollDirection == ScrollDirection.horizontal)
					{
						anchor.localPosition = new Vector3(targetPosition,
						anchor.localPosition.y,
						anchor.localPosition.z);
					}
					else
					{
						anchor.localPosition = new Vector3(anchor.localPosition.x,
					 targetPosition,
					 anchor.localPosition.z);
					}

					if(scrollState == ScrollerState.lerpToTargetThenEnd)
					{
						ChangeScrollerState(ScrollerState.idle);
					}
					else
					{
						ChangeScrollerState(ScrollerState.awaitingInput);
					}
				}
			}

			if(scrollState == ScrollerState.afterTouch
			   || scrollState == ScrollerState.afterTouchThenEnd)
			{
				// Coasting ends once axis velocity is under 0.01: afterTouch returns to
				// awaitingInput, afterTouchThenEnd goes idle.
				if(Mathf.Abs(afterTouchAcceleration[(int)scrollDirection]) < 0.01)
				{
					if(scrollState == ScrollerState.afterTouch)
						ChangeScrollerState(ScrollerState.awaitingInput);

					if(scrollState == ScrollerState.afterTouchThenEnd)
						ChangeScrollerState(ScrollerState.idle);
				}
			}
		}

		public void StartScrolling()
		{
			ChangeScrollerState(ScrollerState.touched);
			// Drag offsets are added to this press-time position, so a drag continues from
			// wherever coasting or easing left the anchor.
			startAnchorPos = anchor.localPosition;

		}

		void UserLiftedFinger()
		{
			if(alwaysCenterNearestNode == true)
			{
				LerpToNearestNode();
			}
			else
			{
				ApplyAcceleration();
			}
		}

		void ApplyAcceleration()
		{
			ChangeScrollerState(ScrollerState.afterTouch);

			afterTouchAcceleration = (TouchAcceleration.inst.GetTouchAcceleration() * initialAccelerationMultiply);

			// A faster release decays more slowly: at decelerationDamping 1, an axis speed of 10
			// grows the lerp factor by 0.1 per second, reaching full stop after 10 seconds; a
			// speed of 2 stops after 2 seconds.
			deceleration = (decelerationDamping / Mathf.Abs(afterTouchAcceleration[(int)scrollDirection]));

			afterTouchLerpTimer = 0;

			if(scrollDirection == ScrollDirection.horizontal)
			{
				// Only the scroll axis keeps its velocity, so coasting cannot drift sideways.
				afterTouchAcceleration = new Vector2(afterTouchAcceleration.x, 0);
			}
			else
			{
				afterTouchAcceleration = new Vector2(0, afterTouchAcceleration.y);
			}
		}

		public void SnapToStart()
		{
			if(scrollDirection == ScrollDirection.horizontal)
			{
				anchor.localPosition = new Vector3(scrollLimits.x , anchor.localPosition.y, anchor.localPosition.z);
			}
			
			if(scrollDirection == ScrollDirection.vertical)
			{
				// Both directions use scrollLimits.x, which is the upper bound horizontally and
				// the lower bound vertically.
				anchor.localPosition = new Vector3(anchor.localPosition.x, scrollLimits.x, anchor.localPosition.z);		
			}
		}

		public void LerpToNearestNode()
		{
			if(scrollState == ScrollerState.afterTouchThenEnd)
			{
				ChangeScrollerState(ScrollerState.lerpToTargetThenEnd);
			}
			else
			{
				ChangeScrollerState(ScrollerState.lerpingToTargetPos);
			}

			// Outside the limits the target is the nearest limit; inside them the clamp changes
			// nothing, so GetNodePosClosestToStartWorldPos chooses the target instead.
			targetPosition = KeepWithinLimits(anchor.localPosition)[(int)scrollDirection];

			if(targetPosition == anchor.localPosition[(int)scrollDirection])
			{
				targetPosition = GetNodePosClosestToStartWorldPos();
			}

		}

		public int GetNearestNode()
		{
			int target = 0;

			if(nodes.Length > 0)
			{
				// Linear scan; ties keep the lower index, and with no nodes the result is 0.
				for(int i=1; i<nodes.Length; i++)
				{
					if(GetNodeDistanceFromAnchor(i) < GetNodeDistanceFromAnchor(target))
					{
						target = i;
					}
				}
			}

			return target;
		}

		private float GetNodeDistanceFromAnchor(int nodeIndex)
		{
			// Gap between the anchor and the position that centers the node; e.g. anchor -4 and
			// node 4 give 0.
			return Mathf.Abs(-anchor.localPosition[(int)scrollDirection] - nodes[nodeIndex].localPosition[(int)scrollDirection]);
		}

		public void LerpToNode(int nodeIndex)
		{
			ChangeScrollerState(ScrollerState.lerpingToTargetPos);
			targetPosition = -nodes[nodeIndex].localPosition[(int)scrollDirection];
		}

		public void LerpToNodeThenEnd(int nodeIndex)
		{
			ChangeScrollerState(ScrollerState.lerpToTargetThenEnd);
			targetPosition = -nodes[nodeIndex].localPosition[(int)scrollDirection];
		}

		private Vector3 KeepWithinLimits(Vector3 wantedPosition)
		{
			// Horizontal Scroller
			if(scrollDirection == ScrollDirection.horizontal)
			{
				// If it's passed x limit
				if(wantedPosition.x > scrollLimits.x)
					wantedPosition = new Vector3(scrollLimits.x, wantedPosition.y, wantedPosition.z);
				
				//If it's passed y limit
				if(wantedPosition.x < scrollLimits.y)
					wantedPosition = new Vector3(scrollLimits.y, wantedPosition.y, wantedPosition.z);
			}
			
			// Vertical Scroller
			if(scrollDirection == ScrollDirection.vertical)
			{								
				// If it's passed x limit
				if(wantedPosition.y < scrollLimits.x)
					wantedPosition.y = scrollLimits.x;
				
				//If it's passed y limit
				if(wantedPosition.y > scrollLimits.y)
					wantedPosition.y = scrollLimits.y;
			}
			
			return wantedPosition;
		}

		private bool IsWithinLimits(Vector3 position)
		{
			if(position == KeepWithinLimits(position))
				return true;

			return false;
		}

		private float GetNodePosClosestToStartWorldPos()
		{
			int i;
			
			Vector2 thisTouchAcceleration = new Vector2();
			
			if(scrollState != ScrollerState.touched)
				thisTouchAcceleration = TouchAcceleration.inst.GetTouchAcceleration();

			if(!IsWithinLimits(anchor.localPosition))
			{
				return -KeepWithinLimits(anchor.localPosition)[(int)scrollDirection];
			}

			// A flick picks the first node lying past the centered position in the flick's
			// direction, scanning from opposite ends for horizontal and vertical.
			if(thisTouchAcceleration[(int)scrollDirection]<-minAccelToForceNextTarget)
			{
				if(scrollDirection == ScrollDirection.horizontal)
				{
					for(i=1; i<nodes.Length; i++)
					{
						if(nodes[i].localPosition[(int)scrollDirection] > -anchor.localPosition[(int)scrollDirection])
						{
							return -nodes[i].localPosition[(int)scrollDirection];
						}
					}
				}
				else
				{
					for(i=nodes.Length-1; i>-1; i--)
					{
						if(nodes[i].localPosition[(int)scrollDirection] > -anchor.localPosition[(int)scrollDirection])
						{
							return -nodes[i].localPosition[(int)scrollDirection];
						}
					}
				}
			}
			else if(thisTouchAcceleration[(int)scrollDirection]>minAccelToForceNextTarget)
			{
				if(scrollDirection == ScrollDirection.horizontal)
				{
					for(i=nodes.Length-1; i>-1; i--)
					{
						if(nodes[i].localPosition[(int)scrollDirection] < -anchor.localPosition[(int)scrollDirection])
						{
							return -nodes[i].localPosition[(int)scrollDirection];
						}
					}
				}
				else
				{
					for(i=1; i<nodes.Length; i++)
					{
						if(nodes[i].localPosition[(int)scrollDirection] < -anchor.localPosition[(int)scrollDirection])
						{
							return -nodes[i].localPosition[(int)scrollDirection];
						}
					}
				}
			}
			else
			{
				return -nodes[GetNearestNode()].localPosition[(int)scrollDirection];
			}

			// If no node lies in the flick direction, the target falls back to 0.
			return 0;
		}

		public ScrollerState GetState()
		{
			return scrollState;
		}

		public bool IsScrollerActive()
		{
			if(scrollState == ScrollerState.idle || scrollState == ScrollerState.awaitingInput)
				return false;
			else
				return true;
		}

		public void ResetScroller()
		{
			SnapToNode(0);
			ChangeScrollerState(ScrollerState.idle);
		}

		public void SnapToNode(int nodeIndex)
		{
			switch(scrollDirection)
			{
				case ScrollDirection.horizontal:
					anchor.localPosition = new Vector3(-nodes[nodeIndex].localPosition.x, anchor.localPosition.y, anchor.localPosition.z);
					break;
				case ScrollDirection.vertical:
					anchor.localPosition = new Vector3(anchor.localPosition.x, -nodes[nodeIndex].localPosition.y, anchor.localPosition.z);	
					break;
			}
		}

		public bool HasScrollerMoved()
		{
			// Check whether or not the scroller is PAST the awaiting input state
			if(scrollState == ScrollerState.touched || scrollState == ScrollerState.awaitingInput || scrollState == ScrollerState.idle || scrollState == ScrollerState.lerpingToTargetPos)
				return false;
			else
				return true;
		}

		public bool IsValidButtonTouch(int buttonIndex)
		{
			if(scrollState == ScrollerState.touched || scrollState == ScrollerState.awaitingInput)
			{
				// A tap counts only before the drag passes the 1% threshold, and only while the
				// anchor is within 1 unit of centering that node.
				if(Mathf.Abs(-anchor.localPosition[(int)scrollDirection] - nodes[buttonIndex].localPosition[(int)scrollDirection]) < 1)
				{
						return true;
				}
			}

			return false;
		}

		public float GetScrollerPercentage()
		{
			// Check the limits
			float limitRange = scrollLimits.y - scrollLimits.x;
			
			// E.g. horizontal limits x=0, y=-10 with the anchor at -5 give -5 / -10 = 0.5.
			float currentValueFromLow = anchor.localPosition[(int)scrollDirection]-scrollLimits.x;
			
			if(currentValueFromLow == 0)
				return 0f;
			else
				return currentValueFromLow / limitRange;
		}

		public void SetScrollerPercentage(float percentage)
		{
			// Check the limits
			float limitRange = scrollLimits.y - scrollLimits.x;

			// Inverse of GetScrollerPercentage: with the same limits, 0.5 targets -5 and eases
			// there.
			targetPosition = (limitRange * percentage) + scrollLimits.x;

			ChangeScrollerState(ScrollerState.lerpingToTargetPos);
		}

		public Vector2 GetScrollLimits()
		{
			return scrollLimits;
		}

		public void CalculateScrollLimits()
		{
			bool useManualScrollLimits = false;

			if(nodes != null)
			{
				if(nodes.Length > 0)
				{
					// Limits come from the extreme nodes found by ArraysExtended. With none found
					// or no nodes, the manual limits are used, reordered so horizontal keeps x ≥ y
					// and vertical x ≤ y. A null nodes array leaves the limits unchanged.
					int highestNodeIndex = ArraysExtended.GetHighestObjectIndex(nodes);
					int lowestNodeIndex = ArraysExtended.GetLowestObjectIndex(nodes);
					
					if(highestNodeIndex > -1)
					{
						scrollLimits = new Vector2(-nodes[lowestNodeIndex].localPosition[(int)scrollDirection],
						                           -nodes[highestNodeIndex].localPosition[(int)scrollDirection]);
					}
					else
					{
						useManualScrollLimits = true;
					}
				}
				else
				{
					useManualScrollLimits = true;
				}
				
				if(useManualScrollLimits)
				{						
					scrollLimits = manualScrollLimits;
					
					if(scrollDirection == ScrollDirection.horizontal)
					{
						if(scrollLimits.x < scrollLimits.y)
						{
							scrollLimits = new Vector2(scrollLimits.y, scrollLimits.x);
						}
					}
					else
					{
						if(scrollLimits.x > scrollLimits.y)
						{
							scrollLimits = new Vector2(scrollLimits.y, scrollLimits.x);
						}
					}
				}
			}
		}
		
		public void SetManualScrollLimits(Vector2 manualScrollLimits)
		{
			// Recomputes at once, but manual limits apply only when the nodes yield none.
			this.manualScrollLimits = manualScrollLimits;
			
			CalculateScrollLimits();
		}
}
