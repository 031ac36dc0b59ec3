/*
 * Reads nine command-line arguments and converts each through BcptConvert. Then, for each
 * projection age from five years past the current age up to 90, it asks Helper.RiskCalc for the
 * absolute and average risk and turns them into percentages with Helper.CalcPercentage. The
 * results are collected as text and written to the output file in one call at the end.
 */
using System;
using VELNOMEX.EVDEZA.BCRA.Engine;
using System.IO;

namespace VELNOMEX.EVDEZA.BCRA.ConsoleSample
{
    /// <summary>
    /// Main class for the Calculation
    /// </summary>
    internal class Program
    {
        /// <summary>
        /// Main method 
        /// </summary>
        /// <param name="args">
        /// string outputFile
        /// string CurrentAge
        /// string MenarcheAge (Menarche Age or Time since last Menstrual Period)
        /// string FirstLiveBirthAge
        /// string FirstDegRelatives
        /// string EverHadBiopsy
        /// string NumberOfBiopsy
        /// string HyperPlasia
        /// string race - White - 0, Asian - 1, Black - 2, Hispanic -3, Indian -4, Unknown - 7
        /// </param>
        private static void Main(string[] args)
        {
            string outputFile;
            int currentAge;
            int menarcheAge;
            int firstLiveBirthAge;
            int firstDegRelatives;
            int everHadBiopsy;
            int numberOfBiopsy;
            int hyperPlasia;
            int race;
            // Any argument count other than nine prints an error and returns before any file is
            // written.
            if (args.Length == 9)
            {
                outputFile = args[0];
                currentAge = BcptConvert.GetCurrentAge(args[1]);
                menarcheAge = BcptConvert.GetMenarcheAge(args[2]);
                firstLiveBirthAge = BcptConvert.GetFirstLiveBirthAge(args[3]);
                firstDegRelatives = BcptConvert.GetFirstDegRelatives(args[4]);
                everHadBiopsy = BcptConvert.GetEverHadBiopsy(args[5]);
                numberOfBiopsy = BcptConvert.GetNumberOfBiopsy(args[6]);
                hyperPlasia = BcptConvert.GetHyperPlasia(args[7]);
                race = BcptConvert.GetRace(args[8]);
            }
            else
            {
                Console.WriteLine("Error - Please provide 9 arguments");
                return;
            }

            double absoluteRisk = 0;
            double averageRisk = 0;
            double absoluteRiskPctg = 0;
            double averageRiskPctg = 0;
            string retVal = "";

            int maxAge = currentAge + 5;
            // If currentAge is 72, the projection ages are 77, 82 and 87, and the loop stops
            // because 92 exceeds 90. If currentAge plus five is already above 90, the loop body
            // never runs and retVal stays empty.
            for (int projectionAge = maxAge; projectionAge <= 90; projectionAge += 5)
            {
                Helper.RiskCalc(
                    0,
                    currentAge,
                    projectionAge,
                    menarcheAge,
                    firstLiveBirthAge,
                    everHadBiopsy,
                    numberOfBiopsy,
                    hyperPlasia,
                    firstDegRelatives,
                    race,
                    out absoluteRisk,
                    out averageRisk);
                Helper.CalcPercentage(absoluteRisk, averageRisk, out absoluteRiskPctg, out averageRiskPctg);
                // Each projection age adds two CRLF-terminated lines, absolute then average, so
                // the file holds pairs in ascending projection-age order.
                retVal += absoluteRiskPctg + "\r\n" + averageRiskPctg + "\r\n";
            }
            // File.WriteAllText replaces any existing content of outputFile rather than appending
            // to it.
            File.WriteAllText(outputFile, retVal);
        }
    }
}
