using UnityEngine;
using UnityEngine.EventSystems;

public class MyEventSystem : EventSystem
{
    public static MyEventSystem instance;

    /// <summary>
    /// Set in Start, so it is null before then, and the last system to start wins.
    /// </summary>
    protected override void Start()
    {
        instance = this;
        base.Start();
        
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }
    /// <summary>
    /// Making this system current for its own update lets several event systems each handle input
    /// in the same frame.
    /// </summary>
    protected override void Update()
    {
        
        // Stash the current EventSystem
        var stash = EventSystem.current;
 
        // Swap in this EventSystem
        EventSystem.current = this;
 
        // Do normal update
        base.Update();
 
        // Swap back in whatever was current before
        EventSystem.current = stash;
        
    }
}
