/*
 * Checks BcptConvert's category boundaries and its Don't Know handling, and that RiskCalculator's
 * average risk ignores every factor argument.
 */
using System.Linq;
using VELNOMEX.EVDEZA.BCRA.Engine;
using Xunit;

namespace VELNOMEX.EVDEZA.BCRA.Tests
{
    /// <summary>
    /// The coding rules of BcptConvert and the average risk of RiskCalculator
    /// </summary>
    public class EngineTests
    {
        [Fact]
        public void CodesAgesAndRelativesIntoCategories()
        {
            Assert.Equal(new[] { 0, 2, 1, 0, 0 }, new[] { 6, 11, 12, 14, 99 }.Select(BcptConvert.MenarcheAge));
            // 0 (no births) codes 2, while 19 and 56, just outside 20–55, code 0.
            Assert.Equal(new[] { 2, 0, 1, 2, 3, 0, 0 }, new[] { 0, 19, 20, 29, 55, 56, 99 }.Select(BcptConvert.FirstLiveBirthAge));
            // 31 is the last count coded 2, and 99 codes 0 like 32.
            Assert.Equal(new[] { 1, 2, 0, 0 }, new[] { 1, 31, 32, 99 }.Select(r => BcptConvert.FirstDegRelatives(r)));
        }

        [Fact]
        public void CodesBiopsiesAndHyperplasiaByWhetherThereWasOne()
        {
            // Don't Know becomes no biopsy, which forces category 0 whatever the count.
            Assert.Equal(0, BcptConvert.NumberOfBiopsy(2, BcptConvert.EverHadBiopsy(99)));
            Assert.Equal(new[] { 0, 2, 1 }, new[] { 0, 2, 99 }.Select(n => BcptConvert.NumberOfBiopsy(n, 1)));
            // Without a biopsy, hyperplasia becomes 99 even when reported as 1.
            Assert.Equal(new[] { 99, 1 }, new[] { 0, 1 }.Select(e => BcptConvert.Hyperplasia(1, e)));
            Assert.Equal(new[] { 1.82, 0.93, 1.0 }, new[] { 1, 0, 99 }.Select(h => BcptConvert.RHyperplasia(h, 1)));
        }

        [Fact]
        public void ReadsABlankOrNonNumberAsDoNotKnow()
        {
            // An empty string fails to parse, giving the default 99, or 7 for race.
            Assert.Equal(99, BcptConvert.GetMenarcheAge(""));
            Assert.Equal(7, BcptConvert.GetRace(""));
        }

        [Fact]
        public void AverageRiskDoesNotDependOnTheRiskFactors()
        {
            RiskCalculator rc = new RiskCalculator();
            // Same ages and race with every other argument changed must give an equal result.
            Assert.Equal(
                rc.CalculateAverageRisk(40, 60, 0, 0, 0, 0, 0, 0, 99, 1.0, 0),
                rc.CalculateAverageRisk(40, 60, 0, 2, 2, 3, 2, 1, 1, 1.82, 0));
        }
    }
}
