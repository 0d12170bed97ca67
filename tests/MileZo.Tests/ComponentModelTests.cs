/*
 * Checks the defaults and trace id of EnvelopMessage, and the bounds that PageRequest and Paging
 * keep on their values.
 */
using System.Diagnostics;
using MileZo.ComponentModels;
using Xunit;

namespace MileZo.Tests
{
    public class ComponentModelTests
    {
        [Fact]
        public void EnvelopMessageTakesTraceIdOfCurrentActivity()
        {
            // Clears any ambient activity so the first message is built without one and should
            // have a null Tid.
            Activity.Current = null;
            var message = new EnvelopMessage();

            Assert.Equal(200, message.Code);
            Assert.Null(message.Tid);

            using (var activity = new Activity("w3c").SetIdFormat(ActivityIdFormat.W3C).Start())
            {
                // A W3C id reads version-traceid-spanid-flags, so part 1 is the trace id.
                Assert.Equal(activity.Id!.Split('-')[1], new EnvelopMessage(500, "hint").Tid);
            }

            using (var activity = new Activity("hierarchical").SetIdFormat(ActivityIdFormat.Hierarchical).Start())
            {
                // A hierarchical id starts with "|root.", so the trimmed first segment is the root
                // id.
                Assert.Equal(activity.Id!.TrimStart('|').Split('.')[0], new EnvelopMessage().Tid);
            }
        }

        [Fact]
        public void PageRequestAndPagingKeepTheirBounds()
        {
            var request = new PageRequest { PageIndex = 0, PageSize = 0 };

            // Zero values are expected to come back as 1 and 20.
            Assert.Equal(1, request.PageIndex);
            Assert.Equal(20, request.PageSize);
            Assert.Equal(1, new Paging { PageIndex = 0 }.PageIndex);
            // Page 2 of size 10 covers items 11 to 20, so a total of 20 leaves no next page and 21
            // does.
            Assert.False(new Paging { PageIndex = 2, PageSize = 10, Total = 20 }.HasNextPage);
            Assert.True(new Paging { PageIndex = 2, PageSize = 10, Total = 21 }.HasNextPage);
        }
    }
}
