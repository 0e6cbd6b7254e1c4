using System;

namespace AlraDex.Business
{
    /// <summary>
    /// The condition values that ClassForJobs compares its property objects against.
    /// </summary>
    public class ApplicationSettings
    {
        public enum selectionClauses { SelectJobsByUserType, SelectJobsByUserID, PatientInfoselect, TemplateNameselection }

        // WordApp.ReadCustDocProp sets conditions = 1 before it inserts, so Reinserting is 1.
        public enum operators { Jobpicking, JobpickingStatus, Reinserting = 1, UpdatingworkTimeJobs }
    }
}
