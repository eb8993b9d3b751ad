/*
 * Watches the input object each frame and requires it to stay at the target position and rotation
 * for holdTime seconds, counting down while it does and resetting on any slip. On success it fires
 * the first output, releases the object from every HackedHand, sends it back with StartPosition
 * and stops checking. A separate arm-and-return state resets the object whenever it is carried
 * more than 0.12 units away and then brought back near its original position. The chill field is a
 * cooldown that pauses these checks for a while after each reset.
 */
using System;
using System.Runtime.Serialization;
using GILES;
using UnityEngine;
using UnityEngine.UI;

public class HoldPositionAction:PositionAction
{    
    public InputField holdInput;

    internal float holdTime = 2;
    private float currTime = 0;
    private bool done;
    

    public override void Start()
    {
        base.Start();
        // currTime is a countdown that starts at the full hold duration.
        currTime = holdTime;
        forceno = true;
    }

    private void Update()
    {
        if(!actionStarted)
        {
            return;
        }
        // Time spent is counted from actionStarted on, even while the node is inactive or already
        // done.
        spentTimeOnAction += Time.deltaTime;
        if (!cachedGO || !activated || done)
        {
            return;
        }
        var t = cachedGO.transform;
        // While chill is positive the frame only drains it, so chill = 1 skips all checks for
        // about one second.
        if (chill > 0f)
        {
            chill -= Time.deltaTime;
            return;
        }
        // Moving the object more than 0.12 units from originalPosition arms the return check and
        // starts a one-second pause.
        if (!canReturnNow && Vector3.Distance(t.position, originalPosition) > .12f)
        {
            canReturnNow = true;
            chill = 1f;
        }
        //START THE RETURN
        if (canReturnNow && Vector3.Distance(t.position, originalPosition) < .06f)
        {
            // Bringing the object back within 0.06 units disarms the check, clears the highlight,
            // detaches the object from every hand and resets it, without firing any output.
            canReturnNow = false;
            RemoveHighlight();

            if (t.GetComponent<ThrowableCanDisable>())
            {
                foreach(var hand in FindObjectsOfType<HackedHand>())
                {
                    hand.DetachObject(t.gameObject, true);
                }
            }
            StartPosition();
            chill = 1;
            return;
        }
        if (cachedGO.GetComponent<ThrowableCanDisable>())
        {
            ThrowableCanDisable td = cachedGO.GetComponent<ThrowableCanDisable>();
            // The highlight coroutine starts only when no highlightObject exists yet and the
            // object is the one held by its ThrowableCanDisable's hand.
            if (!highlightObject && td.GetHand() && td.GetHand().currentAttachedObject == cachedGO)
            {

                StartCoroutine(ShowHighLight());
                Destroy(highlightCurrentObject);
            }
        }

        // The countdown advances only on frames where both position and rotation pass. For
        // example, with holdTime 2, holding for 1.5 s and then slipping puts currTime back to 2
        // and turns the status red.
        if (InGoodPos(t) && InGoodRot(t))
        {
            currTime -= Time.deltaTime;
        }
        else
        {
            currTime = holdTime;
            statusImg.color = Color.red;
            return;
        }

        //SUCCESS
        if (currTime <= 0)
        {
            if (highlightObject)
            {
                Destroy(highlightObject);
            }
            TriggerOutput(outPuts[0].name);
            statusImg.color = Color.green;
            RemoveHighlight();
            
            if (t.GetComponent<ThrowableCanDisable>())
            {
                foreach(var hand in FindObjectsOfType<HackedHand>())
                {
                    hand.DetachObject(t.gameObject, true);
                }
            }
            StartPosition();
            chill = 1;
            // From here on done makes Update return early, so the output fires only once.
            done = true;
        }
    }

    public void onHoldTimeChanged(string value)
    {
        // The value argument is ignored and the input field's text is read instead. Both ',' and
        // '.' are replaced with the culture's currency decimal separator before parsing with that
        // culture, so "1.5" and "1,5" both give 1.5, which is written back as "1.50".
        try
        {
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.NumberFormatInfo nf = ci.NumberFormat;

            holdInput.text = holdInput.text.Replace(',', nf.CurrencyDecimalSeparator[0]);
            holdInput.text = holdInput.text.Replace('.', nf.CurrencyDecimalSeparator[0]);
      

            var parsedHoldTime = System.Convert.ToSingle(holdInput.text, ci);
            holdInput.text = parsedHoldTime.ToString("F2");
            holdTime = parsedHoldTime;
        }
        catch (Exception)
        {
            Debug.LogWarning("not parsable number(?) in holdTime inputfield!");
            // On a parse failure the field shows the previous holdTime again, and that value stays
            // unchanged.
            holdInput.text = holdTime.ToString("F2");
        }
    }

    /// <summary>
    /// Declared with new rather than override, so only calls through a HoldPositionAction reference
    /// also refresh the hold field.
    /// </summary>
    public new void RefreshTargetDisplay()
    {
        base.RefreshTargetDisplay();
        holdInput.text = holdTime.ToString("F2");
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info,context);
        // A zero holdTime is replaced with 2 on the live object before saving.
        if (holdTime == 0f)
        {
            holdTime = 2;
        }
        info.AddValue("holdTime", holdTime);

    }
    public HoldPositionAction(SerializationInfo info, StreamingContext context):base(info, context)
    {
        targetPosition = (Vector3)info.GetValue("targetPosition", typeof(Vector3));
        targetRotation = (Vector3)info.GetValue("targetRotation", typeof(Vector3));
        // The deserializing constructor reads the saved holdTime, together with target position
        // and rotation, back from the info.
        holdTime = info.GetSingle("holdTime");
    }
}
