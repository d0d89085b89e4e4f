/*
 * Backs a progress-report screen by wrapping one ProgressReport. Each of its integer skill scores
 * is exposed as a bindable property, alongside per-section note strings and matching visibility
 * flags. Every score setter writes into the wrapped report, recomputes PercentageProgress through
 * the injected calculator and starts a background database save, then raises its change event.
 * SetSections loads each section's note by name and the report's StrudentId, then recomputes the
 * percentage. ProgressReport can be replaced without raising any event, so Refresh re-raises the
 * score properties to make bound controls reread the new report.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Instructor.Classes;
using Instructor.Model;

namespace Instructor.ViewModel
{
    /// <summary>
    /// Raises PropertyChanged by property name, so every name passed to OnPropertyChanged must
    /// match a public property exactly for a binding to update.
    /// </summary>
    public class StudentProgressReportViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Only SetPercentageProgress uses this calculator, and it is called both after every score
        /// edit and at the end of SetSections.
        /// </summary>
        private readonly IProgressReportPercentageCalculator _percentageCalculator;
        /// <summary>
        /// The calculator is stored as given and is not checked for null. A null calculator would
        /// only fail on the first score edit or SetSections call.
        /// </summary>
        public StudentProgressReportViewModel(IProgressReportPercentageCalculator percentageCalculator)
        {
            _percentageCalculator = percentageCalculator;

            // Starts with an empty report so the score getters, which read straight from
            // ProgressReport, do not hit a null before a real report is assigned.
            ProgressReport = new ProgressReport();
        }

        /// <summary>
        /// A plain auto-property that raises no change events. After assigning a different report,
        /// bound controls keep showing old scores until Refresh runs, and the notes and percentage
        /// stay stale until SetSections runs.
        /// </summary>
        public ProgressReport ProgressReport { get; set; }

        /// <summary>
        /// Every score setter calls this before raising its own change event. A single edit
        /// therefore recomputes the percentage, starts one save task and then notifies the UI, in
        /// that order.
        /// </summary>
        internal void SaveProgressReport()
        {
            // Runs synchronously on the caller's thread before the save is started, so
            // PercentageProgress reflects the edit even while the database write is still pending.
            SetPercentageProgress();

          // The write runs on a background task and is not awaited, so the setter returns before
          // the row is stored and the UI does not wait on the database. Each change starts its own
          // task, which saves the report that was edited, with all edits made so far, even if
          // another report is assigned before it runs.
          var progressReport = ProgressReport;
          Task.Factory.StartNew(()=> App.Database.SaveProgressReport(progressReport));
        }

        /// <summary>
        /// Replaces PercentageProgress with whatever the calculator returns for the current report.
        /// The property setter then raises PercentageProgress so a bound progress display updates.
        /// </summary>
        void SetPercentageProgress()
        {
            PercentageProgress = _percentageCalculator.GetProgressPercentage(ProgressReport);
        }

        /// <summary>
        /// Each score property keeps no field of its own: the getter reads the wrapped report and
        /// the setter writes to it. A new value, even one equal to the old, still triggers a
        /// percentage recalculation, a save task and a change event.
        /// </summary>
        public int Cockpitdrills { get { return ProgressReport.Cockpitdrills; } set { ProgressReport.Cockpitdrills = value; SaveProgressReport(); OnPropertyChanged("Cockpitdrills"); } }
        public int Controls { get { return ProgressReport.Controls; } set { ProgressReport.Controls = value; SaveProgressReport(); OnPropertyChanged("Controls"); } }
        public int MovingOff { get { return ProgressReport.MovingOff; } set { ProgressReport.MovingOff = value; SaveProgressReport(); OnPropertyChanged("MovingOff"); } }
        public int Stopping { get { return ProgressReport.Stopping; } set { ProgressReport.Stopping = value; SaveProgressReport(); OnPropertyChanged("Stopping"); } }
        public int NormalDrivingPosition { get { return ProgressReport.NormalDrivingPosition; } set { ProgressReport.NormalDrivingPosition = value; SaveProgressReport(); OnPropertyChanged("NormalDrivingPosition"); } }
        public int ChangingGear { get { return ProgressReport.ChangingGear; } set { ProgressReport.ChangingGear = value; SaveProgressReport(); OnPropertyChanged("ChangingGear"); } }
        public int Steering { get { return ProgressReport.Steering; } set { ProgressReport.Steering = value; SaveProgressReport(); OnPropertyChanged("Steering"); } }
        public int Coordination { get { return ProgressReport.Coordination; } set { ProgressReport.Coordination = value; SaveProgressReport(); OnPropertyChanged("Coordination"); } }

        /// <summary>
        /// Same write-through pattern as the scores above. The property name here and in its
        /// OnPropertyChanged string must stay identical to the ProgressReport member it wraps.
        /// </summary>
        public int MisrrorsVisionAndUse { get { return ProgressReport.MisrrorsVisionAndUse; } set { ProgressReport.MisrrorsVisionAndUse = value; SaveProgressReport(); OnPropertyChanged("MisrrorsVisionAndUse"); } }
        public int UseOfSignals { get { return ProgressReport.UseOfSignals; } set { ProgressReport.UseOfSignals = value; SaveProgressReport(); OnPropertyChanged("UseOfSignals"); } }
        /// <summary>
        /// The Mspgl_ group follows the same pattern. Each setter saves the whole report, not just
        /// the one field, so a save started here also carries any earlier unsaved edits.
        /// </summary>
        public int Mspgl_Mirrors { get { return ProgressReport.Mspgl_Mirrors; } set { ProgressReport.Mspgl_Mirrors = value; SaveProgressReport(); OnPropertyChanged("Mspgl_Mirrors"); } }
        public int Mspgl_Signal { get { return ProgressReport.Mspgl_Signal; } set { ProgressReport.Mspgl_Signal = value; SaveProgressReport(); OnPropertyChanged("Mspgl_Signal"); } }
        public int Mspgl_Position { get { return ProgressReport.Mspgl_Position; } set { ProgressReport.Mspgl_Position = value; SaveProgressReport(); OnPropertyChanged("Mspgl_Position"); } }
        public int Mspgl_Speed { get { return ProgressReport.Mspgl_Speed; } set { ProgressReport.Mspgl_Speed = value; SaveProgressReport(); OnPropertyChanged("Mspgl_Speed"); } }
        public int Mspgl_Gear { get { return ProgressReport.Mspgl_Gear; } set { ProgressReport.Mspgl_Gear = value; SaveProgressReport(); OnPropertyChanged("Mspgl_Gear"); } }
        public int Mspgl_Look { get { return ProgressReport.Mspgl_Look; } set { ProgressReport.Mspgl_Look = value; SaveProgressReport(); OnPropertyChanged("Mspgl_Look"); } }
        public int ApproachingJunctions_TurningLeft { get { return ProgressReport.ApproachingJunctions_TurningLeft; } set { ProgressReport.ApproachingJunctions_TurningLeft = value; SaveProgressReport(); OnPropertyChanged("ApproachingJunctions_TurningLeft"); } }
        public int ApproachingJunctions_TurningRight { get { return ProgressReport.ApproachingJunctions_TurningRight; } set { ProgressReport.ApproachingJunctions_TurningRight = value; SaveProgressReport(); OnPropertyChanged("ApproachingJunctions_TurningRight"); } }
        public int EmergingAtJunctions_TurningLeft { get { return ProgressReport.EmergingAtJunctions_TurningLeft; } set { ProgressReport.EmergingAtJunctions_TurningLeft = value; SaveProgressReport(); OnPropertyChanged("EmergingAtJunctions_TurningLeft"); } }
        public int EmergingAtJunctions_TurningRight { get { return ProgressReport.EmergingAtJunctions_TurningRight; } set { ProgressReport.EmergingAtJunctions_TurningRight = value; SaveProgressReport(); OnPropertyChanged("EmergingAtJunctions_TurningRight"); } }
        public int EmergencyStop_SkiddingAndAbs { get { return ProgressReport.EmergencyStop_SkiddingAndAbs; } set { ProgressReport.EmergencyStop_SkiddingAndAbs = value; SaveProgressReport(); OnPropertyChanged("EmergencyStop_SkiddingAndAbs"); } }
        public int Crossroads_Approaching { get { return ProgressReport.Crossroads_Approaching; } set { ProgressReport.Crossroads_Approaching = value; SaveProgressReport(); OnPropertyChanged("Crossroads_Approaching"); } }
        public int Crossroads_Emerging { get { return ProgressReport.Crossroads_Emerging; } set { ProgressReport.Crossroads_Emerging = value; SaveProgressReport(); OnPropertyChanged("Crossroads_Emerging"); } }
        public int Roundabouts_TurningLeft { get { return ProgressReport.Roundabouts_TurningLeft; } set { ProgressReport.Roundabouts_TurningLeft = value; SaveProgressReport(); OnPropertyChanged("Roundabouts_TurningLeft"); } }
        public int Roundabouts_TurningRight { get { return ProgressReport.Roundabouts_TurningRight; } set { ProgressReport.Roundabouts_TurningRight = value; SaveProgressReport(); OnPropertyChanged("Roundabouts_TurningRight"); } }
        public int Roundabouts_RoadAhead { get { return ProgressReport.Roundabouts_RoadAhead; } set { ProgressReport.Roundabouts_RoadAhead = value; SaveProgressReport(); OnPropertyChanged("Roundabouts_RoadAhead"); } }
        public int DefensiveDriving_MeetingTraffic { get { return ProgressReport.DefensiveDriving_MeetingTraffic; } set { ProgressReport.DefensiveDriving_MeetingTraffic = value; SaveProgressReport(); OnPropertyChanged("DefensiveDriving_MeetingTraffic"); } }
        public int DefensiveDriving_CrossingTraffic { get { return ProgressReport.DefensiveDriving_CrossingTraffic; } set { ProgressReport.DefensiveDriving_CrossingTraffic = value; SaveProgressReport(); OnPropertyChanged("DefensiveDriving_CrossingTraffic"); } }
        public int DefensiveDriving_PedestrianCrossing { get { return ProgressReport.DefensiveDriving_PedestrianCrossing; } set { ProgressReport.DefensiveDriving_PedestrianCrossing = value; SaveProgressReport(); OnPropertyChanged("DefensiveDriving_PedestrianCrossing"); } }
        public int DefensiveDriving_UseOfSpeed { get { return ProgressReport.DefensiveDriving_UseOfSpeed; } set { ProgressReport.DefensiveDriving_UseOfSpeed = value; SaveProgressReport(); OnPropertyChanged("DefensiveDriving_UseOfSpeed"); } }
        public int DefensiveDriving_TrafficLights { get { return ProgressReport.DefensiveDriving_TrafficLights; } set { ProgressReport.DefensiveDriving_TrafficLights = value; SaveProgressReport(); OnPropertyChanged("DefensiveDriving_TrafficLights"); } }
        public int DefensiveDriving_DrivingInTheDark { get { return ProgressReport.DefensiveDriving_DrivingInTheDark; } set { ProgressReport.DefensiveDriving_DrivingInTheDark = value; SaveProgressReport(); OnPropertyChanged("DefensiveDriving_DrivingInTheDark"); } }
        public int DefensiveDriving_WeatherConditions { get { return ProgressReport.DefensiveDriving_WeatherConditions; } set { ProgressReport.DefensiveDriving_WeatherConditions = value; SaveProgressReport(); OnPropertyChanged("DefensiveDriving_WeatherConditions"); } }
        public int Manovers_StaightReversing { get { return ProgressReport.Manovers_StaightReversing; } set { ProgressReport.Manovers_StaightReversing = value; SaveProgressReport(); OnPropertyChanged("Manovers_StaightReversing"); } }
        public int Manovers_UpDownHillStarts { get { return ProgressReport.Manovers_UpDownHillStarts; } set { ProgressReport.Manovers_UpDownHillStarts = value; SaveProgressReport(); OnPropertyChanged("Manovers_UpDownHillStarts"); } }
        public int PullingUpOntheRightAndReverse_Observation { get { return ProgressReport.PullingUpOntheRightAndReverse_Observation; } set { ProgressReport.PullingUpOntheRightAndReverse_Observation = value; SaveProgressReport(); OnPropertyChanged("PullingUpOntheRightAndReverse_Observation"); } }
        public int PullingUpOntheRightAndReverse_Control { get { return ProgressReport.PullingUpOntheRightAndReverse_Control; } set { ProgressReport.PullingUpOntheRightAndReverse_Control = value; SaveProgressReport(); OnPropertyChanged("PullingUpOntheRightAndReverse_Control"); } }
        public int ParallelParking_Observation { get { return ProgressReport.ParallelParking_Observation; } set { ProgressReport.ParallelParking_Observation = value; SaveProgressReport(); OnPropertyChanged("ParallelParking_Observation"); } }
        public int ParallelParking_Control { get { return ProgressReport.ParallelParking_Control; } set { ProgressReport.ParallelParking_Control = value; SaveProgressReport(); OnPropertyChanged("ParallelParking_Control"); } }
        public int ForwardBayParking_Observation { get { return ProgressReport.ForwardBayParking_Observation; } set { ProgressReport.ForwardBayParking_Observation = value; SaveProgressReport(); OnPropertyChanged("ForwardBayParking_Observation"); } }
        public int ForwardBayParking_Control { get { return ProgressReport.ForwardBayParking_Control; } set { ProgressReport.ForwardBayParking_Control = value; SaveProgressReport(); OnPropertyChanged("ForwardBayParking_Control"); } }
        public int ReverseBayParking_Observation { get { return ProgressReport.ReverseBayParking_Observation; } set { ProgressReport.ReverseBayParking_Observation = value; SaveProgressReport(); OnPropertyChanged("ReverseBayParking_Observation"); } }
        public int Progress_DualCarrigeways { get { return ProgressReport.Progress_DualCarrigeways; } set { ProgressReport.Progress_DualCarrigeways = value; SaveProgressReport(); OnPropertyChanged("Progress_DualCarrigeways"); } }
        public int Progress_Overtaking { get { return ProgressReport.Progress_Overtaking; } set { ProgressReport.Progress_Overtaking = value; SaveProgressReport(); OnPropertyChanged("Progress_Overtaking"); } }
        public int Progress_Countryroads { get { return ProgressReport.Progress_Countryroads; } set { ProgressReport.Progress_Countryroads = value; SaveProgressReport(); OnPropertyChanged("Progress_Countryroads"); } }
        public int Progress_satNav { get { return ProgressReport.Progress_satNav; } set { ProgressReport.Progress_satNav = value; SaveProgressReport(); OnPropertyChanged("Progress_satNav"); } }
        public int Progress_FollowingSigns { get { return ProgressReport.Progress_FollowingSigns; } set { ProgressReport.Progress_FollowingSigns = value; SaveProgressReport(); OnPropertyChanged("Progress_FollowingSigns"); } }
        public int Progress_ShowMeTellme { get { return ProgressReport.Progress_ShowMeTellme; } set { ProgressReport.Progress_ShowMeTellme = value; SaveProgressReport(); OnPropertyChanged("Progress_ShowMeTellme"); } }

        /// <summary>
        /// Listed after the Progress_ group but wrapping the same report as every other score. It
        /// is also re-raised last in Refresh.
        /// </summary>
        public int ReverseBayParking_Control { get { return ProgressReport.ReverseBayParking_Control; } set { ProgressReport.ReverseBayParking_Control = value; SaveProgressReport(); OnPropertyChanged("ReverseBayParking_Control"); } }

        /// <summary>
        /// Hold note text per section. They stay null until SetSections or a setter assigns them,
        /// and null reads as hidden because each visibility flag uses IsNullOrEmpty.
        /// </summary>
        string sectionBasic, sectionMspgl, sectionApproachingJunctions, sectionEmergingAtJunctions, sectionCrossRoads, sectionRoundabouts;
        string sectionDefensiveDriving, sectionManovers, sectionPullingUpOnRight, sectionParralelParking, sectionForwardBayPark,
            sectionReverseBayPark, sectionProgress;

        /// <summary>
        /// The setter raises two names because SectionBasicVisibility is computed from this value
        /// and has no setter or event of its own.
        /// </summary>
        public string SectionBasic
        {
            get { return sectionBasic; }
            set
            {
                sectionBasic = value;
                OnPropertyChanged("SectionBasic");
                OnPropertyChanged("SectionBasicVisibility");
            }
        }

        /// <summary>
        /// Only SetPercentageProgress writes this field, so it holds whatever the calculator last
        /// returned. It is zero until the first edit or SetSections call.
        /// </summary>
        double _percentageProgress;

        /// <summary>
        /// The setter raises PercentageProgress on every assignment, even when the value is
        /// unchanged, because it has no equality check.
        /// </summary>
        public double PercentageProgress
        {
            get
            {
                return _percentageProgress;
            }
            set
            {
                _percentageProgress = value;
                OnPropertyChanged("PercentageProgress");
            }
        }


        /// <summary>
        /// Computed on each read, so it only updates in the UI because the SectionBasic setter also
        /// raises this name. For example, a note of "" or null gives false, and "Check blind spots"
        /// gives true.
        /// </summary>
        public bool SectionBasicVisibility => !string.IsNullOrEmpty(SectionBasic);

        /// <summary>
        /// Same pattern as SectionBasic: the setter raises both the text and its visibility flag.
        /// </summary>
        public string SectionMspgl
        {
            get { return sectionMspgl; }
            set
            {
                sectionMspgl = value;
                OnPropertyChanged("SectionMspgl");
                OnPropertyChanged("SectionMspglVisibility");
            }
        }

        /// <summary>
        /// True only for a non-null, non-empty note, so a section with no stored note stays hidden.
        /// </summary>
        public bool SectionMspglVisibility => !string.IsNullOrEmpty(SectionMspgl);

        /// <summary>
        /// Raises the visibility name alongside the text, the same as every other section property.
        /// </summary>
        public string SectionRoundabouts
        {
            get { return sectionRoundabouts; }
            set
            {
                sectionRoundabouts = value;
                OnPropertyChanged("SectionRoundabouts");
                OnPropertyChanged("SectionRoundaboutsVisibility");
            }
        }

        public bool SectionRoundaboutsVisibility => !string.IsNullOrEmpty(SectionRoundabouts);

        /// <summary>
        /// Same text-plus-visibility pattern. The matching database key is the literal "Defensive
        /// Driving" passed in SetSections.
        /// </summary>
        public string SectionDefensiveDriving
        {
            get { return sectionDefensiveDriving; }
            set
            {
                sectionDefensiveDriving = value;
                OnPropertyChanged("SectionDefensiveDriving");
                OnPropertyChanged("SectionDefensiveDrivingVisibility");
            }
        }

        public bool SectionDefensiveDrivingVisibility => !string.IsNullOrEmpty(SectionDefensiveDriving);

        /// <summary>
        /// Same pattern. The property, field and lookup key all use the spelling "Manovers", so
        /// renaming one without the others breaks the binding or the lookup.
        /// </summary>
        public string SectionManovers
        {
            get { return sectionManovers; }
            set
            {
                sectionManovers = value;
                OnPropertyChanged("SectionManovers");
                OnPropertyChanged("SectionManoversVisibility");
            }
        }

        public bool SectionManoversVisibility => !string.IsNullOrEmpty(SectionManovers);

        /// <summary>
        /// Same pattern. Its note is looked up under "Pulling Up On Right".
        /// </summary>
        public string SectionPullingUpOnRight
        {
            get { return sectionPullingUpOnRight; }
            set
            {
                sectionPullingUpOnRight = value;
                OnPropertyChanged("SectionPullingUpOnRight");
                OnPropertyChanged("SectionPullingUpOnRightVisibility");
            }
        }

        public bool SectionPullingUpOnRightVisibility => !string.IsNullOrEmpty(SectionPullingUpOnRight);

        /// <summary>
        /// Same pattern. Its note is looked up under "Parralel Parking", spelled as written there.
        /// </summary>
        public string SectionParralelParking
        {
            get { return sectionParralelParking; }
            set
            {
                sectionParralelParking = value;
                OnPropertyChanged("SectionParralelParking");
                OnPropertyChanged("SectionParralelParkingVisibility");
            }
        }

        public bool SectionParralelParkingVisibility => !string.IsNullOrEmpty(SectionParralelParking);

        /// <summary>
        /// Same pattern. Its note is looked up under "Forward Bay Park".
        /// </summary>
        public string SectionForwardBayPark
        {
            get { return sectionForwardBayPark; }
            set
            {
                sectionForwardBayPark = value;
                OnPropertyChanged("SectionForwardBayPark");
                OnPropertyChanged("SectionForwardBayParkVisibility");
            }
        }

        public bool SectionForwardBayParkVisibility => !string.IsNullOrEmpty(SectionForwardBayPark);

        /// <summary>
        /// Same pattern. Its note is looked up under "Reverse Bay Park".
        /// </summary>
        public string SectionReverseBayPark
        {
            get { return sectionReverseBayPark; }
            set
            {
                sectionReverseBayPark = value;
                OnPropertyChanged("SectionReverseBayPark");
                OnPropertyChanged("SectionReverseBayParkVisibility");
            }
        }

        public bool SectionReverseBayParkVisibility => !string.IsNullOrEmpty(SectionReverseBayPark);

        /// <summary>
        /// Same pattern. Its note is looked up under "Progress".
        /// </summary>
        public string SectionProgress
        {
            get { return sectionProgress; }
            set
            {
                sectionProgress = value;
                OnPropertyChanged("SectionProgress");
                OnPropertyChanged("SectionProgressVisibility");
            }
        }

        public bool SectionProgressVisibility => !string.IsNullOrEmpty(SectionProgress);

        /// <summary>
        /// Same pattern. Its note is looked up under "Cross Roads", while the score properties use
        /// the spelling Crossroads_.
        /// </summary>
        public string SectionCrossRoads
        {
            get { return sectionCrossRoads; }
            set
            {
                sectionCrossRoads = value;
                OnPropertyChanged("SectionCrossRoads");
                OnPropertyChanged("SectionCrossRoadsVisibility");
            }
        }

        public bool SectionCrossRoadsVisibility => !string.IsNullOrEmpty(SectionCrossRoads);

        /// <summary>
        /// Same pattern. Its note is looked up under "Emerging At Junctions".
        /// </summary>
        public string SectionEmergingAtJunctions
        {
            get { return sectionEmergingAtJunctions; }
            set
            {
                sectionEmergingAtJunctions = value;
                OnPropertyChanged("SectionEmergingAtJunctions");
                OnPropertyChanged("SectionEmergingAtJunctionsVisibility");
            }
        }

        public bool SectionEmergingAtJunctionsVisibility => !string.IsNullOrEmpty(SectionEmergingAtJunctions);

        /// <summary>
        /// Same pattern. Its note is looked up under "Approaching Junctions".
        /// </summary>
        public string SectionApproachingJunctions
        {
            get { return sectionApproachingJunctions; }
            set
            {
                sectionApproachingJunctions = value;
                OnPropertyChanged("SectionApproachingJunctions");
                OnPropertyChanged("SectionApproachingJunctionsVisibility");
            }
        }

        public bool SectionApproachingJunctionsVisibility => !string.IsNullOrEmpty(SectionApproachingJunctions);

        /// <summary>
        /// Loads all thirteen section notes one after another, awaiting each lookup before starting
        /// the next, then recomputes the percentage. Being async void, callers cannot await it and
        /// it returns at the first await, so the notes fill in over time and section visibility
        /// flags change one by one.
        /// </summary>
        public async void SetSections()
        {
            // The section name strings act as lookup keys alongside the student id; a different
            // spelling fetches a different note. ProgressReport is reread for every lookup, so
            // replacing the report mid-load makes the remaining sections use the new report's id.
            var resultSectionBasic = await App.Database.GetSectionNote("Basic", ProgressReport.StrudentId);
            // A missing note becomes "" rather than null. Either way the section's visibility flag
            // reads false, but bindings see a string.
            SectionBasic = resultSectionBasic == null ? "" : resultSectionBasic.Note;

            var resultSectionMspgl = await App.Database.GetSectionNote("Mspgl", ProgressReport.StrudentId);
            SectionMspgl = resultSectionMspgl == null ? "" : resultSectionMspgl.Note;

            var resultApproaching = await App.Database.GetSectionNote("Approaching Junctions", ProgressReport.StrudentId);
            SectionApproachingJunctions = resultApproaching == null ? "" : resultApproaching.Note;

            var resultEmerging = await App.Database.GetSectionNote("Emerging At Junctions", ProgressReport.StrudentId);
            SectionEmergingAtJunctions = resultEmerging == null ? "" : resultEmerging.Note;

            var resultCrossRoads = await App.Database.GetSectionNote("Cross Roads", ProgressReport.StrudentId);
            SectionCrossRoads = resultCrossRoads == null ? "" : resultCrossRoads.Note;

            var resultRoundabouts = await App.Database.GetSectionNote("Roundabouts", ProgressReport.StrudentId);
            SectionRoundabouts = resultRoundabouts == null ? "" : resultRoundabouts.Note;

            var resultDefensiveDriving = await App.Database.GetSectionNote("Defensive Driving", ProgressReport.StrudentId);
            SectionDefensiveDriving = resultDefensiveDriving == null ? "" : resultDefensiveDriving.Note;

            var resultManovers = await App.Database.GetSectionNote("Manovers", ProgressReport.StrudentId);
            SectionManovers = resultManovers == null ? "" : resultManovers.Note;

            var resultPullingUp = await App.Database.GetSectionNote("Pulling Up On Right", ProgressReport.StrudentId);
            SectionPullingUpOnRight = resultPullingUp == null ? "" : resultPullingUp.Note;

            var resultParalPark = await App.Database.GetSectionNote("Parralel Parking", ProgressReport.StrudentId);
            SectionParralelParking = resultParalPark == null ? "" : resultParalPark.Note;

            var resultForwardPark = await App.Database.GetSectionNote("Forward Bay Park", ProgressReport.StrudentId);
            SectionForwardBayPark = resultForwardPark == null ? "" : resultForwardPark.Note;

            var resultReversePark = await App.Database.GetSectionNote("Reverse Bay Park", ProgressReport.StrudentId);
            SectionReverseBayPark = resultReversePark == null ? "" : resultReversePark.Note;

            var resultProgress = await App.Database.GetSectionNote("Progress", ProgressReport.StrudentId);
            SectionProgress = resultProgress == null ? "" : resultProgress.Note;

            // Runs after all notes are loaded, so a report just assigned through ProgressReport
            // also gets its percentage shown without any score being edited.
            SetPercentageProgress();
        }

        /// <summary>
        /// Re-raises change events for the score properties so bindings reread them from the
        /// current ProgressReport. It does not raise PercentageProgress or any section property;
        /// those are refreshed by SetSections.
        /// </summary>
        internal void Refresh()
        {
            OnPropertyChanged("CockpitCheck");
            OnPropertyChanged("Cockpitdrills");
            OnPropertyChanged("Controls");
            OnPropertyChanged("MovingOff");
            OnPropertyChanged("Stopping");
            OnPropertyChanged("NormalDrivingPosition");
            OnPropertyChanged("ChangingGear");
            OnPropertyChanged("Steering");
            OnPropertyChanged("Coordination");
            OnPropertyChanged("MisrrorsVisionAndUse");
            OnPropertyChanged("UseOfSignals");
            OnPropertyChanged("Mspgl_Mirrors");
            OnPropertyChanged("Mspgl_Signal");
            OnPropertyChanged("Mspgl_Position");
            OnPropertyChanged("Mspgl_Speed");
            OnPropertyChanged("Mspgl_Gear");
            OnPropertyChanged("Mspgl_Look");
            OnPropertyChanged("ApproachingJunctions_TurningLeft");
            OnPropertyChanged("ApproachingJunctions_TurningRight");
            OnPropertyChanged("EmergingAtJunctions_TurningLeft");
            OnPropertyChanged("EmergingAtJunctions_TurningRight");
            OnPropertyChanged("EmergencyStop_SkiddingAndAbs");
            OnPropertyChanged("Crossroads_Approaching");
            OnPropertyChanged("Crossroads_Emerging");
            OnPropertyChanged("Roundabouts_TurningLeft");
            OnPropertyChanged("Roundabouts_TurningRight");
            OnPropertyChanged("Roundabouts_RoadAhead");
            OnPropertyChanged("DefensiveDriving_MeetingTraffic");
            OnPropertyChanged("DefensiveDriving_CrossingTraffic");
            OnPropertyChanged("DefensiveDriving_PedestrianCrossing");
            OnPropertyChanged("DefensiveDriving_UseOfSpeed");
            OnPropertyChanged("DefensiveDriving_TrafficLights");
            OnPropertyChanged("DefensiveDriving_DrivingInTheDark");
            OnPropertyChanged("DefensiveDriving_WeatherConditions");
            OnPropertyChanged("Manovers_StaightReversing");
            OnPropertyChanged("Manovers_UpDownHillStarts");
            OnPropertyChanged("PullingUpOntheRightAndReverse_Observation");
            OnPropertyChanged("PullingUpOntheRightAndReverse_Control");
            OnPropertyChanged("ParallelParking_Observation");
            OnPropertyChanged("ParallelParking_Control");
            OnPropertyChanged("ForwardBayParking_Observation");
            OnPropertyChanged("ForwardBayParking_Control");
            OnPropertyChanged("ReverseBayParking_Observation");
            OnPropertyChanged("Progress_DualCarrigeways");
            OnPropertyChanged("Progress_Overtaking");
            OnPropertyChanged("Progress_Countryroads");
            OnPropertyChanged("Progress_satNav");
            OnPropertyChanged("Progress_FollowingSigns");
            OnPropertyChanged("Progress_ShowMeTellme");
            OnPropertyChanged("ReverseBayParking_Control");
        }

        /// <summary>
        /// Raised by OnPropertyChanged with the exact name string given. An empty subscriber list
        /// means nothing is raised.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // Reads the event into a local once, so a handler removed between the null check and
            // the call does not cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
