/*
 * Runs the whole scene from Program.BuildScene end to end, with parallel test runs turned off
 * because every test resets and drives the one static Host. After one step, playing the start node
 * must pose the part and open the time popup within five seconds.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GraphTests
{
    [Fact]
    public void StartMoveFinishGraphMovesThePartAndEndsTheLevelWithTheTime()
    {
        Host.Reset();
        (StartAction start, GameObject part, VRPopupManager popup) = Program.BuildScene();
        Host.Step();
        start.Play();
        Assert.True(Host.RunUntil(() => popup.popup.activeSelf, 5));
        Assert.Equal(new Vector3(0, 1, 2), part.transform.localPosition);
        Assert.Equal(90, part.transform.localEulerAngles.y, 2);
        Assert.StartsWith(Macro.T("LEVEL_ENDED") + "\n" + Macro.T("YOUR_TIME") + ": 00:01.", popup.text.text);
    }
}
