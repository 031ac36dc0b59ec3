using System;
using VELNOMEX.EVDEZA.BCRA.Engine;

namespace VELNOMEX.EVDEZA.BCRA.ConsoleSample
{
    /// <summary>
    /// Runs one projection through RiskCalculator and turns its two results into rounded
    /// percentages.
    /// </summary>
    internal static class Helper
    {
        /// <summary>
        /// A helper method to check if relatives are non black or black and compute the Risk Index 1 or 2
        /// </summary>
        /// <param name="riskIndex">Risk Index either 1 or 2</param>
        /// <param name="currentAge">Current Age</param>
        /// <param name="projectionAge">Projection Age</param>
        /// <param name="menarcheAge">Menarche Age</param>
        /// <param name="firstLiveBirthAge">First Live Birth Age</param>
        /// <param name="everHadBiopsy">0 - No , 1 - Yes, 99 - Don't Know</param>
        /// <param name="numberOfBiopsy">Number Of Biopsy</param>
        /// <param name="hyperPlasia">0 - None , 1 - Atypical Hyperplasia, 99 - Don't Know</param>
        /// <param name="firstDegRelatives">
        /// First Degree Relatives as 2 for 0 Relatives, 1 for 1-Unknown, and 0 for 2 or more
        /// </param>
        /// <param name="race">White - 0, Asian - 1, Black - 2, Hispanic - 3, Indian - 4, Unknown - 7</param>
        /// <param name="absoluteRisk">absoluteRisk</param>
        /// <param name="averageRisk">averageRisk</param>
        internal static void RiskCalc(
            int riskIndex,
            int currentAge,
            int projectionAge,
            int menarcheAge,
            int firstLiveBirthAge,
            int everHadBiopsy,
            int numberOfBiopsy,
            int hyperPlasia,
            int firstDegRelatives,
            int race,
            out double absoluteRisk,
            out double averageRisk)
        {
            // The raw inputs are mapped through BcptConvert before use, so the calculator receives
            // only converted values.
            currentAge = BcptConvert.GetCurrentAge(currentAge);
            menarcheAge = BcptConvert.MenarcheAge(menarcheAge);
            firstLiveBirthAge = BcptConvert.FirstLiveBirthAge(firstLiveBirthAge);
            // Ever-had-biopsy is converted first because the biopsy count and hyperplasia
            // conversions take its converted value, not the raw one.
            everHadBiopsy = BcptConvert.EverHadBiopsy(everHadBiopsy);
            numberOfBiopsy = BcptConvert.NumberOfBiopsy(numberOfBiopsy, everHadBiopsy);
            hyperPlasia = BcptConvert.Hyperplasia(hyperPlasia, everHadBiopsy);
            race = BcptConvert.GetRace(race.ToString());

            if (race < 7)
            {
                firstDegRelatives = BcptConvert.FirstDegRelatives(firstDegRelatives); // nonblack                
            }
            else
            {
                firstDegRelatives = BcptConvert.FirstDegRelatives(firstDegRelatives, race); // black
            }

            int currentAgeIndicator = BcptConvert.CurrentAgeIndicator(currentAge);

            // The hyperplasia factor is derived from the already converted hyperplasia and biopsy
            // values, so it must follow those conversions.
            double rhyperP = BcptConvert.RHyperplasia(hyperPlasia, everHadBiopsy);

            riskIndex = 1;
            // One calculator instance serves both calls, which get identical converted arguments
            // and differ only in the risk they return.
            RiskCalculator rc = new RiskCalculator();
            absoluteRisk = rc.CalculateAbsoluteRisk(
                currentAge,
                projectionAge,
                currentAgeIndicator,
                numberOfBiopsy,
                menarcheAge,
                firstLiveBirthAge,
                firstDegRelatives,
                everHadBiopsy,
                hyperPlasia,
                rhyperP,
                race); // 7 unknown

            riskIndex = 2;
            averageRisk = rc.CalculateAverageRisk(
            currentAge,
                projectionAge,
                currentAgeIndicator,
                numberOfBiopsy,
                menarcheAge,
                firstLiveBirthAge,
                firstDegRelatives,
                everHadBiopsy,
                hyperPlasia,
                rhyperP,
                race);
        }

        /// <summary>
        /// Calculate the Percentage of Absolute and Average Risk
        /// </summary>
        /// <param name="absoluteRisk">absoluteRisk</param>
        /// <param name="averageRisk">averageRisk</param>
        /// <param name="absoluteRiskPctg">absoluteRiskPctg</param>
        /// <param name="averageRiskPctg">averageRiskPctg</param>
        internal static void CalcPercentage(
         double absoluteRisk,
         double averageRisk,
         out double absoluteRiskPctg,
         out double averageRiskPctg)
        {
            // Rounding happens twice: first to six places, then to one place after scaling. For
            // example, 0.0123456789 becomes 0.012346, then 1.2346, then 1.2. Math.Round here
            // rounds exact halves to the even digit.
            absoluteRisk = Math.Round(absoluteRisk, 6);
            averageRisk = Math.Round(averageRisk, 6);
            absoluteRiskPctg = Math.Round(absoluteRisk * 100, 1);
            averageRiskPctg = Math.Round(averageRisk * 100, 1);
        }
    }
}
