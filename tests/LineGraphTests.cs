using Xunit;

namespace ProcessMonitor.Tests
{
    public class LineGraphTests
    {
        [Fact]
        public void BoundsCoverAllPaintedSinceReset()
        {
            LineGraph graph = new LineGraph(2);
            graph.Paint(5);
            graph.Paint(2);
            graph.Paint(9);
            graph.Paint(7);
            // 2 and 9 have scrolled out of the graph but stay the bounds of the run.
            Assert.Equal(2, graph.Minimum);
            Assert.Equal(9, graph.Maximum);

            graph.Reset();
            Assert.Equal(0, graph.Minimum);
            Assert.Equal(0, graph.Maximum);
            graph.Paint(4);
            Assert.Equal(4, graph.Minimum);
            Assert.Equal(4, graph.Maximum);
        }
    }
}
