/*
 * Animates a GameObject received from an upstream action, moving it from its current local pose to
 * a stored target pose, then fires its first output. Triggered fetches the object through
 * GetInputGO. That call also records the object's current position and rotation as the start pose.
 * Triggered then runs the LerpPos coroutine, which interpolates every frame and triggers the
 * output when the time runs out. The target pose and the duration come from UI input fields, whose
 * handlers parse the text and write back rounded values. Only the target pose and the duration are
 * serialized, since the start pose is read again from the object.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using UnityEngine;
using JetBrains.Annotations;
using NaughtyAttributes;
using System.Globalization;
using System.Linq;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace VisualProgramming.ActionClasses.ActionObjects
{
    public class MoveAction : ActionObject, ISerializable
    {
        /// <summary>
        /// Three fields each, in x, y, z order, matching the indices used by the parse handlers and
        /// RefreshTargetDisplay.
        /// </summary>
        public InputField[] posInputs = new InputField[3];
        public InputField[] rotInputs = new InputField[3];
        /// <summary>
        /// Duration of the move in seconds; zero or negative makes LerpPos skip its loop and fire
        /// the output at once without moving.
        /// </summary>
        public float timeToMove = 1;
        public InputField ttmInput;
        /// <summary>
        /// Start pose, overwritten by GetInputGO every time it finds an object, so a move always
        /// starts from where the object stood when it was fetched.
        /// </summary>
        public Vector3 originalPosition;
        public Vector3 targetPosition;
        public Vector3 originalRotation;
        public Vector3 targetRotation;


        /// <summary>
        /// Object being moved; the helper methods re-fetch it when it is null or destroyed.
        /// </summary>
        protected GameObject cachedGO;

        public override void Triggered(string id)
        {
            if (id == GetInput()) return;
            base.Triggered(id);

            // Fetching again on every trigger also refreshes originalPosition/originalRotation to
            // the object's pose right now.
            cachedGO = GetInputGO();
            int USECOROUTINE = 1;
            if (USECOROUTINE == 1)
            {
                // A move still running is dropped, so only the newest one fires the output.
                StopAllCoroutines();
                StartCoroutine(LerpPos());
            }
            else
            {
                FinalPosition();
            }

            if (USECOROUTINE == 0)
            {
                //kindly assume ordering in inspector fits the way we care for connections.
                TriggerOutput(outPuts[0].name);
            }
            // Set as soon as the move starts, not when it finishes.
            statusImg.color = Color.green;
        }


        /// <summary>
        /// Coroutine to Lerp Position over time, animating it.
        /// </summary>
        private IEnumerator LerpPos()
        {
            // In seconds; the fraction elapsed / timeToMove runs from 0 to just past 1, e.g. 0.5 s
            // into a 2 s move gives 0.25.
            float elapsed = 0;
            // Elapsed time is added before the wait, so the first applied fraction is already
            // above zero. The last one can pass 1, which Vector3.Lerp clamps. For example, with
            // timeToMove 1 and 0.3 s frames the fractions are 0.3, 0.6, 0.9 and then 1.2, which
            // lands exactly on the target.
            while (elapsed < timeToMove)
            {
                elapsed += Time.deltaTime;
                //execute every frame
                yield return new WaitForEndOfFrame();
                if (!cachedGO)
                {
                    cachedGO = GetInputGO();
                }

                cachedGO.transform.localPosition = Vector3.Lerp(originalPosition, targetPosition, elapsed / timeToMove);
                cachedGO.transform.localEulerAngles =
                    Vector3.Lerp(Macro.ClampAngle(originalRotation), Macro.ClampAngle(targetRotation), elapsed / timeToMove);
            }

            // Fires only after the loop completes, so a coroutine stopped by a newer trigger never
            // fires the output.
            TriggerOutput(outPuts[0].name);
            yield return null;
        }

        /// <summary>
        /// Example for more complex function, that has guards for Unparseable input, and resets the text output to 
        /// two decimals. 
        /// Don't forget to connect listeners to this function in the according prefab!
        /// </summary>
        public void onTtmChanged(string value)
        {
            try
            {
                CultureInfo ci = CultureInfo.CurrentCulture;
                NumberFormatInfo nfi = ci.NumberFormat;
                // Both comma and dot become the culture's decimal separator before parsing. For
                // example, "1,5" under a culture whose separator is "." becomes "1.5", parses to
                // 1.5 and is shown as "1.50".
                ttmInput.text = ttmInput.text.Replace(',', nfi.CurrencyDecimalSeparator[0]);
                ttmInput.text = ttmInput.text.Replace('.', nfi.CurrencyDecimalSeparator[0]);
                float p = Convert.ToSingle(ttmInput.text, ci);
                ttmInput.text = p.ToString("F2");
                timeToMove = p;
            }
            catch (Exception)
            {
                Debug.LogWarning("not parsable number(?) in timeToMove inputfield!");
                // On failure the field is restored from the last value that parsed, so timeToMove
                // is left unchanged.
                ttmInput.text = timeToMove.ToString("F2");
            }
        }

        /// <summary>
        /// Function to be used in the FlowScene/UI/Dev 'but5'
        /// </summary>
        public void StartPosition()
        {
            if (!cachedGO)
            {
                cachedGO = GetInputGO();
            }

            // Returns quietly when no upstream object can be resolved.
            if (!cachedGO) return;
            cachedGO.transform.localPosition = originalPosition;
            cachedGO.transform.localEulerAngles = originalRotation;
        }

        /// <summary>
        /// Function to be used in the FlowScene/UI/Dev 'but6'
        /// </summary>
        public void FinalPosition()
        {
            if (!cachedGO)
            {
                cachedGO = GetInputGO();
            }

            if (!cachedGO) return;
            cachedGO.transform.localPosition = targetPosition;
            cachedGO.transform.localEulerAngles = targetRotation;
        }

        /// <summary>
        /// Dev-"Debug Only"-Button to ease the creation of the MoverPresets
        /// </summary>
        public void FillCurrentTransform()
        {
            if (!cachedGO)
            {
                cachedGO = GetInputGO();
            }

            if (!cachedGO) return;
            posInputs[0].text = cachedGO.transform.localPosition[0].ToString("F5");
            posInputs[1].text = cachedGO.transform.localPosition[1].ToString("F5");
            posInputs[2].text = cachedGO.transform.localPosition[2].ToString("F5");
            rotInputs[0].text = cachedGO.transform.localEulerAngles[0].ToString("F2");
            rotInputs[1].text = cachedGO.transform.localEulerAngles[1].ToString("F2");
            rotInputs[2].text = cachedGO.transform.localEulerAngles[2].ToString("F2");
            // Parsing the freshly filled fields copies the object's current pose into
            // targetPosition and targetRotation.
            onPosChanged("");
            onRotChanged("");
        }

        /// <summary>
        /// Function to be connected to the Position Input fields for PresetCreations
        /// </summary>
        /// <param name="value">dummy</param>
        public void onPosChanged(string value) //tried to consider possible , or . as seperators, while working with c# floats. :)
        {
            try
            {
                CultureInfo ci = CultureInfo.CurrentCulture;
                NumberFormatInfo nfi = ci.NumberFormat;
                posInputs[0].text = posInputs[0].text.Replace(',', nfi.CurrencyDecimalSeparator[0]);
                posInputs[0].text = posInputs[0].text.Replace('.', nfi.CurrencyDecimalSeparator[0]);
                float p = Convert.ToSingle(posInputs[0].text, ci);
                // The field shows one decimal, but targetPosition keeps the full parsed value
                // until the text is parsed again.
                posInputs[0].text = p.ToString("F1");
                // Axes are committed one by one. If y fails to parse, x already holds its new
                // value, and the catch block then shows all three from the partly updated target.
                targetPosition.x = p;
                posInputs[1].text = posInputs[1].text.Replace(',', nfi.CurrencyDecimalSeparator[0]);
                posInputs[1].text = posInputs[1].text.Replace('.', nfi.CurrencyDecimalSeparator[0]);
                p = Convert.ToSingle(posInputs[1].text, ci);
                posInputs[1].text = p.ToString("F1");
                targetPosition.y = p;
                posInputs[2].text = posInputs[2].text.Replace(',', nfi.CurrencyDecimalSeparator[0]);
                posInputs[2].text = posInputs[2].text.Replace('.', nfi.CurrencyDecimalSeparator[0]);
                p = Convert.ToSingle(posInputs[2].text, ci);
                posInputs[2].text = p.ToString("F1");
                targetPosition.z = p;
            }
            catch (Exception)
            {
                Debug.LogWarning("not parsable number(?) in Position inputfields!");
                posInputs[0].text = targetPosition[0].ToString("F1");
                posInputs[1].text = targetPosition[1].ToString("F1");
                posInputs[2].text = targetPosition[2].ToString("F1");
            }
        }

        /// <summary>
        /// Function to be connected to the Rotation Input fields for PresetCreations
        /// </summary>
        /// <param name="value">dummy</param>
        public void onRotChanged(string value)
        {
            try
            {
                CultureInfo ci = CultureInfo.CurrentCulture;
                NumberFormatInfo nfi = ci.NumberFormat;
                rotInputs[0].text = rotInputs[0].text.Replace(',', nfi.CurrencyDecimalSeparator[0]);
                rotInputs[0].text = rotInputs[0].text.Replace('.', nfi.CurrencyDecimalSeparator[0]);
                float p = Convert.ToSingle(rotInputs[0].text, ci);
                // Rotations are shown as whole degrees, while the stored value keeps any fraction.
                rotInputs[0].text = p.ToString("F0");
                targetRotation.x = p;
                rotInputs[1].text = rotInputs[1].text.Replace(',', nfi.CurrencyDecimalSeparator[0]);
                rotInputs[1].text = rotInputs[1].text.Replace('.', nfi.CurrencyDecimalSeparator[0]);
                p = Convert.ToSingle(rotInputs[1].text, ci);
                rotInputs[1].text = p.ToString("F0");
                targetRotation.y = p;
                rotInputs[2].text = rotInputs[2].text.Replace(',', nfi.CurrencyDecimalSeparator[0]);
                rotInputs[2].text = rotInputs[2].text.Replace('.', nfi.CurrencyDecimalSeparator[0]);
                p = Convert.ToSingle(rotInputs[2].text, ci);
                rotInputs[2].text = p.ToString("F0");
                targetRotation.z = p;
            }
            catch (Exception)
            {
                Debug.LogWarning("not parsable number(?) in Position inputfields!");
                rotInputs[0].text = targetRotation[0].ToString("F0");
                rotInputs[1].text = targetRotation[1].ToString("F0");
                rotInputs[2].text = targetRotation[2].ToString("F0");
            }
        }

        /// <summary>
        /// Rewrites all six fields from the stored targets at the same precision as the parse
        /// handlers, for example after the targets were set in code or deserialized.
        /// </summary>
        public void RefreshTargetDisplay()
        {
            posInputs[0].text = targetPosition[0].ToString("F1");
            posInputs[1].text = targetPosition[1].ToString("F1");
            posInputs[2].text = targetPosition[2].ToString("F1");
            rotInputs[0].text = targetRotation[0].ToString("F0");
            rotInputs[1].text = targetRotation[1].ToString("F0");
            rotInputs[2].text = targetRotation[2].ToString("F0");
        }


        /// <summary>
        /// Returns GameObject at input 0.
        /// Implements Types GOActions, Weld Actions and Tool Actions.
        /// Must receive GameObject from one of those previous Actions, else returns null.
        /// </summary>
        /// <returns>GameObject or null</returns>
        [CanBeNull]
        [Button]
        public GameObject GetInputGO()
        {
            try
            {
                // Follows the connection that ends at this action's first input back to the action
                // that owns its start point.
                Connection con = Controller.Instance.GetConnectionByEndPointId(GetInput());
                ActionObject ao = Controller.Instance.GetActionByInOut(con.fromId);
                GameObject inputGO = null;
                //get/forward GO
                if (ao is GameObjectAction gameObjectAction) inputGO = gameObjectAction.GetGameObject();
                if (ao is WeldAction weldAction) inputGO = weldAction.GetGameObject();
                if (ao is ToolAction toolAction) inputGO = toolAction.GetGameObject();
                // Side effect: every successful lookup resets the start pose used by LerpPos and
                // StartPosition.
                originalPosition = inputGO.transform.localPosition;
                originalRotation = inputGO.transform.localEulerAngles;
                Debug.Log($"Mover requested: \"{inputGO}\"");
                return inputGO;
            }
            catch (Exception)
            {
                // Any failure along the way yields null: no input, no connection, no source action
                // or an unsupported type.
                return null;
            }
        }

        /// <summary>
        /// Returns current (main) Input, only triggers on triggers from the set input.
        /// </summary>
        [CanBeNull]
        public string GetInput()
        {
            try
            {
                // Uses the first key of inIDs; an empty collection throws and gives null.
                return inIDs.Keys.ToList()[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Serialization controll, to serialize additional variables. 
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // originalPosition and originalRotation are left out because GetInputGO reads them
            // from the object again.
            base.GetObjectData(info, context);
            info.AddValue("targetPosition", targetPosition, typeof(Vector3));
            info.AddValue("targetRotation", targetRotation, typeof(Vector3));
            info.AddValue("timeToMove", timeToMove, typeof(float));
        }

        public MoveAction(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            targetPosition = (Vector3)info.GetValue("targetPosition", typeof(Vector3));
            targetRotation = (Vector3)info.GetValue("targetRotation", typeof(Vector3));
            try
            {
                // Data without a "timeToMove" entry falls back to the field's default duration of
                // one second.
                timeToMove = info.GetSingle("timeToMove");
            }
            catch (Exception)
            {
                timeToMove = 1;
            }
        }
    }
}
