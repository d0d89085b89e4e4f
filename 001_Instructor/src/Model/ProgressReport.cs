/*
 * Holds one student's driving-skill ratings as 49 integer properties in a SQLite table.
 * ProgressReportPercentageCalculator finds its ratings by reflection, taking every int property
 * except Id and StrudentId. Adding or removing an int property here therefore changes the
 * percentage's divisor. With 49 ratings the maximum total is 245, so all ratings at 3 give 147 of
 * 245, or 60 percent.
 */
namespace Instructor.Model
{
    using SQLite;
    /// <summary>
    /// One row per student. Each rating runs from 0 (not yet covered) to 5 (done independently).
    /// </summary>
    public class ProgressReport
    {
        /// <summary>
        /// SQLite assigns the key on insert, and the percentage skips this property by its name.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// Links the report to a Student's Id. The percentage skips it by this exact name, so after
        /// a rename it would be counted as a rating.
        /// </summary>
        public int StrudentId { get; set; }
        /// <summary>
        /// All ratings are summed with equal weight, so their order in the class has no effect on
        /// the percentage. ReverseBayParking_Control, placed last, counts like any other.
        /// </summary>
        public int Cockpitdrills { get; set; }
        public int Controls { get; set; }
        public int MovingOff { get; set; }
        public int Stopping { get; set; }
        public int NormalDrivingPosition { get; set; }
        public int ChangingGear { get; set; }
        public int Steering { get; set; }
        public int Coordination { get; set; }
        public int MisrrorsVisionAndUse { get; set; }
        public int UseOfSignals { get; set; }
        public int Mspgl_Mirrors { get; set; }
        public int Mspgl_Signal { get; set; }
        public int Mspgl_Position { get; set; }
        public int Mspgl_Speed { get; set; }
        public int Mspgl_Gear { get; set; }
        public int Mspgl_Look { get; set; }
        public int ApproachingJunctions_TurningLeft { get; set; }
        public int ApproachingJunctions_TurningRight { get; set; }
        public int EmergingAtJunctions_TurningLeft { get; set; }
        public int EmergingAtJunctions_TurningRight { get; set; }
        public int EmergencyStop_SkiddingAndAbs { get; set; }
        public int Crossroads_Approaching { get; set; }
        public int Crossroads_Emerging { get; set; }
        public int Roundabouts_TurningLeft { get; set; }
        public int Roundabouts_TurningRight { get; set; }
        public int Roundabouts_RoadAhead { get; set; }
        public int DefensiveDriving_MeetingTraffic { get; set; }
        public int DefensiveDriving_CrossingTraffic { get; set; }
        public int DefensiveDriving_PedestrianCrossing { get; set; }
        public int DefensiveDriving_UseOfSpeed { get; set; }
        public int DefensiveDriving_TrafficLights { get; set; }
        public int DefensiveDriving_DrivingInTheDark { get; set; }
        public int DefensiveDriving_WeatherConditions { get; set; }
        public int Manovers_StaightReversing { get; set; }
        public int Manovers_UpDownHillStarts { get; set; }
        public int PullingUpOntheRightAndReverse_Observation { get; set; }
        public int PullingUpOntheRightAndReverse_Control { get; set; }
        public int ParallelParking_Observation { get; set; }
        public int ParallelParking_Control { get; set; }
        public int ForwardBayParking_Observation { get; set; }
        public int ForwardBayParking_Control { get; set; }
        public int ReverseBayParking_Observation { get; set; }
        public int Progress_DualCarrigeways { get; set; }
        public int Progress_Overtaking { get; set; }
        public int Progress_Countryroads { get; set; }
        public int Progress_satNav { get; set; }
        public int Progress_FollowingSigns { get; set; }
        public int Progress_ShowMeTellme { get; set; }
        public int ReverseBayParking_Control { get; set; }
    }
}
