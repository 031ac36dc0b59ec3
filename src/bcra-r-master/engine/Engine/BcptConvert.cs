namespace VELNOMEX.EVDEZA.BCRA.Engine
{
    /// <summary>
    /// Reads the risk factors (99 - Don't Know) and codes them for the Gail model
    /// </summary>
    public static class BcptConvert
    {
        /// <summary>
        /// The number in a string, or unknown when there is none
        /// </summary>
        private static int Parse(string value, int unknown = 99) => int.TryParse(value, out int number) ? number : unknown;

        /// <summary>
        /// Current Age
        /// </summary>
        public static int GetCurrentAge(string currentAge) => Parse(currentAge);

        /// <summary>
        /// Current Age
        /// </summary>
        public static int GetCurrentAge(int currentAge) => currentAge;

        /// <summary>
        /// Menarche Age
        /// </summary>
        public static int GetMenarcheAge(string menarcheAge) => Parse(menarcheAge);

        /// <summary>
        /// First Live Birth Age, 0 - No Births
        /// </summary>
        public static int GetFirstLiveBirthAge(string firstLiveBirthAge) => Parse(firstLiveBirthAge);

        /// <summary>
        /// First Degree Relatives
        /// </summary>
        public static int GetFirstDegRelatives(string firstDegRelatives) => Parse(firstDegRelatives);

        /// <summary>
        /// Ever Had Biopsy: 0 - No, 1 - Yes
        /// </summary>
        public static int GetEverHadBiopsy(string everHadBiopsy) => Parse(everHadBiopsy);

        /// <summary>
        /// Number Of Biopsy
        /// </summary>
        public static int GetNumberOfBiopsy(string numberOfBiopsy) => Parse(numberOfBiopsy);

        /// <summary>
        /// HyperPlasia: 0 - None, 1 - Atypical Hyperplasia
        /// </summary>
        public static int GetHyperPlasia(string hyperPlasia) => Parse(hyperPlasia);

        /// <summary>
        /// Race: White - 0, Asian - 1, Black - 2, Hispanic - 3, Indian - 4, Unknown - 7
        /// </summary>
        public static int GetRace(string race) => Parse(race, 7);

        /// <summary>
        /// Menarche category: 7 to 11 - 2, 12 to 13 - 1, else 0
        /// </summary>
        public static int MenarcheAge(int menarcheAge) => menarcheAge >= 7 && menarcheAge <= 11 ? 2 : menarcheAge == 12 || menarcheAge == 13 ? 1 : 0;

        /// <summary>
        /// First live birth category: no births - 2, 20 to 24 - 1, 25 to 29 - 2, 30 to 55 - 3, else 0
        /// </summary>
        public static int FirstLiveBirthAge(int firstLiveBirthAge)
        {
            // Ages outside 20 to 55 include 0 (no births) and 99 (Don't Know). Only 0 gets a
            // category, and it shares 2 with ages 25 to 29; 99 and other stray ages give 0.
            if (firstLiveBirthAge < 20 || firstLiveBirthAge > 55)
            {
                return firstLiveBirthAge == 0 ? 2 : 0;
            }

            // Bands are half-open: 24 gives 1, 25 and 29 give 2, 30 gives 3.
            return firstLiveBirthAge < 25 ? 1 : firstLiveBirthAge < 30 ? 2 : 3;
        }

        /// <summary>
        /// Relatives category: 1 - 1, 2 to 31 - 2, else (0 or Don't Know) 0
        /// </summary>
        public static int FirstDegRelatives(int firstDegRelatives) => firstDegRelatives == 1 ? 1 : firstDegRelatives >= 2 && firstDegRelatives <= 31 ? 2 : 0;

        /// <summary>
        /// Relatives category, the same for every race
        /// </summary>
        public static int FirstDegRelatives(int firstDegRelatives, int race) => FirstDegRelatives(firstDegRelatives);

        /// <summary>
        /// Ever Had Biopsy, with Don't Know counted as No
        /// </summary>
        public static int EverHadBiopsy(int everHadBiopsy) => everHadBiopsy == 99 ? 0 : everHadBiopsy;

        /// <summary>
        /// Biopsy category: none - 0, one or Don't Know after a biopsy - 1, two or more - 2
        /// </summary>
        public static int NumberOfBiopsy(int numberOfBiopsy, int everHadBiopsy)
        {
            // A raw everHadBiopsy of 99 is not 0 here, so Don't Know reads as no biopsy only after
            // EverHadBiopsy has mapped it. Any count is dropped once there was no biopsy.
            if (everHadBiopsy == 0 || numberOfBiopsy == 0)
            {
                return 0;
            }

            // After a biopsy, a Don't Know count is taken as one biopsy; every other nonzero count
            // gives 2.
            return numberOfBiopsy == 1 || numberOfBiopsy == 99 ? 1 : 2;
        }

        /// <summary>
        /// HyperPlasia, Don't Know (99) when there was no biopsy
        /// </summary>
        public static int Hyperplasia(int hyperPlasia, int everHadBiopsy) => everHadBiopsy == 0 ? 99 : hyperPlasia;

        /// <summary>
        /// Relative risk of the hyperplasia: 1 - 1.82, 0 - 0.93, else 1.0
        /// </summary>
        public static double RHyperplasia(int hyperPlasia, int everHadBiopsy) => hyperPlasia == 1 ? 1.82 : hyperPlasia == 0 ? 0.93 : 1.0;

        /// <summary>
        /// Age indicator: under 50 - 0, 50 or more - 1
        /// </summary>
        public static int CurrentAgeIndicator(int currentAge) => currentAge < 50 ? 0 : 1;
    }
}
