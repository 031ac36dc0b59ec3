/*
 * Computes the chance of breast cancer between two ages by scaling each age interval's cancer
 * incidence by a relative risk and letting the race's mortality compete with it.
 * CalculateAbsoluteRisk combines the coded factors with betas into one relative risk. It then
 * passes Risk one factor for intervals starting under 50 and another for those from 50.
 * CalculateAverageRisk passes 1 for both and ignores the factors. Risk walks fourteen five-year
 * intervals from 20 to 90 and weights each interval's risk by survival to it.
 */
using System;

namespace VELNOMEX.EVDEZA.BCRA.Engine
{
    /// <summary>
    /// Computes the Gail model's risk of breast cancer between two ages
    /// </summary>
    public class RiskCalculator
    {
        // Betas: menarche, biopsies, first live birth, relatives, biopsies x age 50+, first birth x relatives
        private static readonly double[] GailBetas = { 0.0940103059, 0.5292641686, 0.2186262218, 0.9583027845, -0.2880424830, -0.1908113865 };
        /// <summary>
        /// The zeros at indexes 2 and 5 mean that, for race 2, first live birth and the birth ×
        /// relatives term drop out of the relative risk.
        /// </summary>
        private static readonly double[] BlackBetas = { 0.2672530336, 0.1822121131, 0, 0.4757242578, -0.1119411682, 0 };

        // Rates per 100,000 women a year, for the intervals [20,25) to [85,90)
        private static readonly double[]
            WhiteIncidence = { 1.0, 7.6, 26.6, 66.1, 126.5, 186.6, 221.1, 272.1, 334.8, 392.3, 417.8, 443.9, 442.1, 410.9 },
            WhiteMortality = { 49.3, 53.1, 62.5, 82.5, 130.7, 218.1, 365.5, 585.2, 943.9, 1502.8, 2383.9, 3883.2, 6682.8, 14490.8 },
            WhiteAverageIncidence = { 1.22, 7.41, 22.97, 56.49, 116.45, 195.25, 261.54, 302.79, 367.57, 420.29, 473.08, 494.25, 479.76, 401.06 },
            WhiteAverageMortality = { 44.12, 52.54, 67.46, 90.92, 125.34, 195.70, 329.84, 546.22, 910.35, 1418.54, 2259.35, 3611.46, 6136.26, 14206.63 },
            BlackIncidence = { 2.696, 11.295, 31.094, 67.639, 119.444, 187.394, 241.504, 291.112, 310.127, 366.560, 393.132, 408.951, 396.793, 363.712 },
            BlackMortality = { 74.354, 101.698, 145.937, 215.933, 315.077, 448.779, 632.281, 963.037, 1471.818, 2116.304, 3266.035, 4564.087, 6835.185, 13271.262 },
            HispanicIncidence = { 2.0, 7.1, 19.7, 43.8, 81.1, 130.7, 157.4, 185.7, 215.1, 251.2, 284.6, 275.7, 252.3, 203.9 },
            HispanicMortality = { 43.7, 53.3, 70.0, 89.7, 116.3, 170.2, 264.6, 421.6, 696.0, 1086.7, 1685.8, 2515.6, 4186.6, 8947.6 };

        /// <summary>
        /// The probability of breast cancer between the current and the projection age
        /// </summary>
        public double CalculateAbsoluteRisk(int currentAge, int projectionAge, int currentAgeIndicator, int numberOfBiopsy, int menarcheAge, int firstLiveBirthAge, int firstDegRelatives, int everHadBiopsy, int hyperPlasia, double rhyperP, int race)
        {
            bool black = race == 2;
            double[] betas = black ? BlackBetas : GailBetas;
            // For race 2, menarche category 2 is folded into 1, so under-12 gets the same weight
            // as 12–13.
            if (black && menarcheAge == 2)
            {
                menarcheAge = 1;
            }

            // Index 4 is left out here because it only applies from 50. With every factor 0 and
            // rhyperP 1, relativeRisk is exactly 1.
            double relativeRisk = rhyperP * Math.Exp(betas[0] * menarcheAge + betas[1] * numberOfBiopsy + betas[2] * firstLiveBirthAge
                + betas[3] * firstDegRelatives + betas[5] * firstLiveBirthAge * firstDegRelatives);
            // The factor from 50 also multiplies by exp(betas[4] × biopsies). For white with
            // category 2 this is exp(-0.576) ≈ 0.562 of the under-50 factor.
            return Risk(false, currentAge, projectionAge, race, relativeRisk * (black ? 0.72949880 : 0.5788413),
                relativeRisk * Math.Exp(betas[4] * numberOfBiopsy) * (black ? 0.74397137 : 0.5788413));
        }

        /// <summary>
        /// The same probability for an average woman of the same age and race
        /// </summary>
        public double CalculateAverageRisk(int currentAge, int projectionAge, int currentAgeIndicator, int numberOfBiopsy, int menarcheAge, int firstLiveBirthAge, int firstDegRelatives, int everHadBiopsy, int hyperPlasia, double rhyperP, int race)
            => Risk(true, currentAge, projectionAge, race, 1, 1);

        /// <summary>
        /// Sums the hazard, times its factor under and from 50, over the intervals, with death competing
        /// </summary>
        private static double Risk(bool average, int currentAge, int projectionAge, int race, double under50, double from50)
        {
            // Races 2 and 3 use their own tables for both absolute and average risk. Every other
            // code, including 1, 4 and 7, falls to white tables, the average ones only when
            // average is true.
            double[] incidence = race == 2 ? BlackIncidence : race == 3 ? HispanicIncidence : average ? WhiteAverageIncidence : WhiteIncidence;
            double[] mortality = race == 2 ? BlackMortality : race == 3 ? HispanicMortality : average ? WhiteAverageMortality : WhiteMortality;
            double risk = 0;
            double survival = 1;
            for (int j = 0; j < incidence.Length; j++)
            {
                int start = 20 + 5 * j;
                // Interval j covers [20+5j, 25+5j), and years is its overlap with [currentAge,
                // projectionAge). For 42 to 60, j=4 gives min(60,45) − max(42,40) = 3, and j=8
                // gives 60 − 60 = 0.
                int years = Math.Min(projectionAge, start + 5) - Math.Max(currentAge, start);
                // Intervals with no overlap are skipped, so projectionAge ≤ currentAge returns 0.
                if (years <= 0)
                {
                    continue;
                }

                // Converts the per-100,000 rate to a yearly rate. The factor is chosen by the
                // interval start, so [50,55) onward uses from50.
                double cancer = incidence[j] / 100000 * (start < 50 ? under50 : from50);
                double hazard = cancer + mortality[j] / 100000;
                // cancer / hazard is cancer's share of all events, times the chance of any event
                // in the covered years.
                risk += survival * cancer / hazard * (1 - Math.Exp(-hazard * years));
                // Updated after the sum so the next interval is weighted by staying free of both
                // cancer and death.
                survival *= Math.Exp(-hazard * years);
            }

            return risk;
        }
    }
}
