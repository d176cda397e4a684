/*
 * Turns mouse drags into a smoothed 2D value with inertia. While the button is held, the drag read
 * from TouchDistance becomes thisTouchValue. On release it is added to a running total, and an
 * acceleration sampled from TouchAcceleration keeps adding to that total as it decays. Each frame
 * currentValue eases toward the total plus the live drag, and an optional TouchArea on the same
 * object decides whether a press counts.
 */
using UnityEngine;

//attach this script onto your game object!
public class InterpretTouchDistAccel : MonoBehaviour
{
        public bool reverseFingerDirection = false; // if left go left right go right = reverse = true
        public bool stopOnTouch = false;

        public float valueDamping = 1f;

        public float initialAccelerationForce = .5f;
        public float decelerationDampingPercentage = .1f;

        private bool slowDownTouch = false;
        private Vector2 slowDownTouchTarget;

        private Vector2 thisTouchValue;
        private Vector2 totalTouchValue;
        private Vector2 currentValue;

        public bool clampValue = true;

        public int pixelToWorldUnitRatio = 1024;

        private Vector2 afterTouchAcceleration;

        private bool initialTouchValid = false;
        private TouchArea touchArea;

        void Awake ()
        {
               touchArea = GetComponent<TouchArea>();
        }

        void LateUpdate ()
        {
                // Release runs first, so the finished drag is banked before the press and hold
                // checks below.
                if (Input.GetMouseButtonUp (0))
                {      
                        AppendCurrentValue ();
                        StartAcceleration ();

                        if (stopOnTouch)
                                slowDownTouch = false;
                }
		
                if (Input.GetMouseButtonDown (0))
                {
                        initialTouchValid = true;

                        if(touchArea != null)
                        {
                                // A press outside the TouchArea leaves initialTouchValid false, so
                                // neither dragging nor inertia moves the value until a valid
                                // press.
                                initialTouchValid = touchArea.IsMousePosInsideTouchArea();
                        }
                }

                if (Input.GetMouseButtonDown (0) && stopOnTouch)
                {
                        slowDownTouch = true;
                }
		
                if (Input.GetMouseButton (0))
                {
                        if(initialTouchValid)
                        {
                                InterpretTouch ();
                        }
                } else {
                        if(initialTouchValid)
                                Accelerate ();
                }
		
                if (slowDownTouch)
                {
                        // With stopOnTouch, a new press pulls the banked total toward the eased
                        // value to halt leftover motion, until the new drag exceeds 0.1.
                        totalTouchValue = Vector2.Lerp (totalTouchValue, currentValue, Time.deltaTime * (valueDamping * 2f));

                        if (thisTouchValue.magnitude > .1)
                                slowDownTouch = false;
                }

                UpdateCurrentValue ();
        }

        void UpdateCurrentValue ()
        {
                // At valueDamping 1 and 60 frames per second, each frame closes about 1/60 of the
                // remaining gap.
                currentValue = Vector2.Lerp (currentValue, totalTouchValue + thisTouchValue, (valueDamping * Time.deltaTime));
        }

        void AppendCurrentValue ()
        {
                totalTouchValue = totalTouchValue + thisTouchValue;
			
                thisTouchValue = new Vector2 (0, 0);
			
                if (clampValue)
                {
                        // Only the banked total is clamped to 0..1 per axis; the live drag can
                        // still carry currentValue beyond that range.
                        totalTouchValue = new Vector2 (Mathf.Clamp (totalTouchValue.x, 0, 1), Mathf.Clamp (totalTouchValue.y, 0, 1));
                }
        }

        void InterpretTouch ()
        {
                thisTouchValue = TouchDistance.inst.GetTouchDistanceToWorldDistance (pixelToWorldUnitRatio);

                if (reverseFingerDirection)
                        thisTouchValue = new Vector2 (-thisTouchValue.x, -thisTouchValue.y);
        }

        void StartAcceleration ()
        {
                afterTouchAcceleration = (TouchAcceleration.inst.GetTouchAcceleration () * initialAccelerationForce);

                if (reverseFingerDirection)
                        afterTouchAcceleration = new Vector2 (-afterTouchAcceleration.x, -afterTouchAcceleration.y);
        }

        void Accelerate ()
        {
                // At the default 0.1, the acceleration keeps 90% each frame before being added in
                // world units; e.g. 1024 with a ratio of 1024 adds 0.9 to the total.
                afterTouchAcceleration = Vector2.Lerp (afterTouchAcceleration, new Vector2 (0, 0), decelerationDampingPercentage);
                thisTouchValue = thisTouchValue + (afterTouchAcceleration / pixelToWorldUnitRatio);
                AppendCurrentValue ();
        }

        public Vector2 GetCurrentValue ()
        {
                return currentValue;
        }
}
