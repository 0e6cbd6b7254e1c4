using System;

namespace AlraDex.Business
{
    /// <summary>
    /// The condition values that ClassForJobs compares its property objects against.
    /// </summary>
    public class ApplicationSettings
    {
        public enum selectionClauses { SelectJobsByUserType, SelectJobsByUserID, PatientInfoselect, TemplateNameselection }

        // WordApp.ReadCustDocProp sets conditions to Reinserting before it inserts, which picks
        // sp_patientinfo_test in ClassForJobs.insertPatientInfo.
        public enum operators { Jobpicking, JobpickingStatus, Reinserting = 1, UpdatingworkTimeJobs }
    }
}
