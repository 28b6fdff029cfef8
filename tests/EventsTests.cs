/*
 * Checks that Events.getEvent returns the event whose judgeProcess lies within a thousandth of the
 * progress given: 2.0005 finds the second event, and 2.002 finds none. The assembly attribute
 * turns off parallel runs, since the tests share static game state.
 */
using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EventsTests
{
    [Fact]
    public void GetEventMatchesProgressWithinAThousandth()
    {
        var events = new Events { events = new List<Events.Event> { new Events.Event { judgeProcess = 1f }, new Events.Event { judgeProcess = 2f } } };

        Assert.Same(events.events[1], events.getEvent(2.0005f));
        Assert.Null(events.getEvent(2.002f));
    }
}
