using System.Threading;
using Xunit;

namespace Aienstan
{
    public class WTNAITests
    {
        [Theory]
        // The rolled stone lives: red 5 steps to [4,4] and wins.
        [InlineData(true, 4, 5, 3)]
        // Red 1 is gone and only red 2 lives above it.
        [InlineData(true, 0, 2, 2)]
        // Red 3 is gone between red 2 and red 5: red 5 wins.
        [InlineData(true, 2, 5, 3)]
        // Red 6 is gone and only red 5 lives below it.
        [InlineData(true, 5, 5, 3)]
        // Blue 10 is gone between blue 7 and blue 12: blue 7 steps to [0,0] and wins.
        [InlineData(false, 3, 7, 2)]
        public void Go_HandsBackALegalStepOfTheRolledStoneOrItsNearestNeighbour(bool comIsRed, int rolled, int stone, int direct)
        {
            var game = WTNGameTests.TwoAgainstTwo(comIsRed);
            var ai = new WTNAI(comIsRed, 0);
            var finished = new ManualResetEvent(false);
            var step = new Step();
            ai.Finished = s =>
            {
                step = s;
                finished.Set();
            };

            ai.Go(game, rolled);

            Assert.True(finished.WaitOne(60000));
            Assert.Equal(stone, step.Stone);
            Assert.Equal(direct, step.Direct);
            Assert.True(game.Move(ref step));
        }
    }
}
