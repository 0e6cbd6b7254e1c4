/*
 * Holds a flat set of named values with no behaviour: ten strings that start null and forty-four
 * bool flags that start false, each read and written through a property with no checks. The flags
 * come in two independent groups. A property named without a trailing 1 reads the plain field, and
 * the same name ending in 1 reads the tF-prefixed field, so isPFName and isPFName1 never affect
 * each other. Nothing here ties one value to another, so a caller sets whatever it needs before
 * reading it back.
 */
namespace AlraDex.Business
{
    public class WordAppProp
    {
        /// <summary>
        /// Set to null explicitly, which is also the default for a string field. Each of these ten
        /// is exposed by one property whose name may differ, as with tempJobNo behind
        /// JobNumberTemp.
        /// </summary>
        private string templateName = null;
        private string jobNumber = null;
        private string subjectnameformat = null;
        private string tempJobNo = null;
        private string hospital = null;
        private string dictator = null;
        private string wdPropAuthor = null;
        private string wdPropCompany = null;
        /// <summary>
        /// strTemplatePath is a string behind TemplatePath and has no link to the bool tempPath
        /// below, which sits behind isTempPath.
        /// </summary>
        private string strTemplatePath = null;
        private string strVoiceFile = null;

        /// <summary>
        /// First flag group, all false until set. Each is exposed by an is-property without a
        /// trailing 1: for example, isMRNumber reads and writes mRNumber, and isCredential reads
        /// and writes credentials.
        /// </summary>
        private bool credentials;
        private bool dictatorid;
        private bool pFName;
        private bool pLName;
        private bool pMidName;
        private bool workType;
        private bool tempName;
        private bool tempPath;
        private bool mRNumber;
        private bool subSet;
        private bool socialSN;
        private bool roomNumber;
        private bool patientAccNo;
        private bool attendPhysician;
        private bool refPhysician;
        private bool dictatePhysician;
        private bool mtInitial;
        private bool qaInitial;
        private bool supInitial;
        private bool dicInitial;
        /// <summary>
        /// Exposed as isDateOfAdmission, so a search for that property name will not find this
        /// field.
        /// </summary>
        private bool dateOfAdmintion;
        private bool dateOfBirth;
        private bool dateOfDictation;
        private bool dateOfDischarge;
        private bool dateOfInjury;
        private bool dateOfOperation;
        private bool dateOfTranscription;
        private bool dateOfvisit;

        /// <summary>
        /// Second flag group, exposed only through properties ending in 1; for example,
        /// isDateOfBirth1 reads and writes tFDateOfBirth. Setting isDateOfBirth1 to true leaves
        /// isDateOfBirth false.
        /// </summary>
        private bool tFPFName;
        private bool tFPLName;
        /// <summary>
        /// Although it sits among the tF fields, sectionbreak is exposed as isSectionBreak with no
        /// trailing 1 and has no counterpart in the first group.
        /// </summary>
        private bool sectionbreak;
        private bool tFPMidName;
        private bool tFMRNumber;
        private bool tFSocialSN;
        private bool tFRoomNumber;
        private bool tFPatientAccNo;
        private bool tFDateOfAdmintion;
        private bool tFDateOfBirth;
        private bool tFDateOfDictation;
        private bool tFDateOfDischarge;
        private bool tFDateOfInjury;
        private bool tFDateOfOperation;
        private bool tFDateOfTranscription;
        private bool tFDateOfvisit;

       
        /// <summary>
        /// Stores any string as given; no format is checked or applied here.
        /// </summary>
        public string SubjectNameFormat
        {
            get { return subjectnameformat; }
            set { subjectnameformat = value; }
        }

        public bool isSectionBreak
        {
            get { return sectionbreak; }
            set { sectionbreak = value; }
        }

        public bool isCredential
        {
            get { return credentials; }
            set { credentials = value; }
        }

        public bool isDictatorid
        {
            get { return dictatorid; }
            set { dictatorid = value; }
        }
        /// <summary>
        /// VoiceFile and TemplatePath take any string, null included, with no check that the path
        /// exists.
        /// </summary>
        public string VoiceFile
        {
            get { return strVoiceFile; }
            set { strVoiceFile = value; }
        }
        public string TemplatePath
        {
            get { return strTemplatePath; }
            set { strTemplatePath = value; }
        }
        /// <summary>
        /// strWdCompany and strWdAuthor are the public names for wdPropCompany and wdPropAuthor;
        /// the str prefix is on the property, not the field.
        /// </summary>
        public string strWdCompany
        {
            get { return wdPropCompany; }
            set { wdPropCompany = value; }
        }
        public string strWdAuthor
        {
            get { return wdPropAuthor; }
            set { wdPropAuthor = value; }
        }
        
        /// <summary>
        /// From here to isPFName1 every property backs a tF-prefixed field. Each mirrors a
        /// same-named property below without the 1 but stores a separate value.
        /// </summary>
        public bool isDateOfVisit1
        {
            get { return tFDateOfvisit; }
            set { tFDateOfvisit = value; }
        }
        public bool isDateOfTranscription1
        {
            get { return tFDateOfTranscription; }
            set { tFDateOfTranscription = value; }
        }
        public bool isDateOfOperation1
        {
            get { return tFDateOfOperation; }
            set { tFDateOfOperation = value; }
        }
        public bool isDateOfInjury1
        {
            get { return tFDateOfInjury; }
            set { tFDateOfInjury = value; }
        }
        public bool isDateOfDischarge1
        {
            get { return tFDateOfDischarge; }
            set { tFDateOfDischarge = value; }
        }
        public bool isDateOfDictation1
        {
            get { return tFDateOfDictation; }
            set { tFDateOfDictation = value; }
        }
        public bool isDateOfBirth1
        {
            get { return tFDateOfBirth; }
            set { tFDateOfBirth = value; }
        }
        public bool isDateOfAdmission1
        {
            get { return tFDateOfAdmintion; }
            set { tFDateOfAdmintion = value; }
        }
        public bool isPatientAccNo1
        {
            get { return tFPatientAccNo; }
            set { tFPatientAccNo = value; }
        }
        public bool isRoomNumber1
        {
            get { return tFRoomNumber; }
            set { tFRoomNumber = value; }
        }
        public bool isSocialSN1
        {
            get { return tFSocialSN; }
            set { tFSocialSN = value; }
        }
        public bool isMRNumber1
        {
            get { return tFMRNumber; }
            set { tFMRNumber = value; }
        }
        /// <summary>
        /// isPMName1 backs tFPMidName, and isPMName below backs pMidName.
        /// </summary>
        public bool isPMName1
        {
            get { return tFPMidName; }
            set { tFPMidName = value; }
        }
        public bool isPLName1
        {
            get { return tFPLName; }
            set { tFPLName = value; }
        }
        public bool isPFName1
        {
            get { return tFPFName; }
            set { tFPFName = value; }
        }
        /// <summary>
        /// From here to isPFName every property backs a field from the first flag group.
        /// </summary>
        public bool isDateOfVisit
        {
            get { return dateOfvisit; }
            set { dateOfvisit = value; }
        }
        public bool isDateOfTranscription
        {
            get { return dateOfTranscription; }
            set { dateOfTranscription = value; }
        }
        public bool isDateOfOperation
        {
            get { return dateOfOperation; }
            set { dateOfOperation = value; }
        }
        public bool isDateOfInjury
        {
            get { return dateOfInjury; }
            set { dateOfInjury = value; }
        }
        public bool isDateOfDischarge
        {
            get { return dateOfDischarge; }
            set { dateOfDischarge = value; }
        }
        public bool isDateOfDictation
        {
            get { return dateOfDictation; }
            set { dateOfDictation = value; }
        }
        public bool isDateOfBirth
        {
            get { return dateOfBirth; }
            set { dateOfBirth = value; }
        }
        public bool isDateOfAdmission
        {
            get { return dateOfAdmintion; }
            set { dateOfAdmintion = value; }
        }
        public bool isDicInitial
        {
            get { return dicInitial; }
            set { dicInitial = value; }
        }
        public bool isSupInitial
        {
            get { return supInitial; }
            set { supInitial = value; }
        }
        public bool isQaInitial
        {
            get { return qaInitial; }
            set { qaInitial = value; }
        }
        public bool isMtInitial
        {
            get { return mtInitial; }
            set { mtInitial = value; }
        }
        public bool isDictatePhysician
        {
            get { return dictatePhysician; }
            set { dictatePhysician = value; }
        }
        public bool isRefPhysician
        {
            get { return refPhysician; }
            set { refPhysician = value; }
        }
        /// <summary>
        /// isAttendingPhysician backs attendPhysician; the property name is longer than the field
        /// name.
        /// </summary>
        public bool isAttendingPhysician
        {
            get { return attendPhysician; }
            set { attendPhysician = value; }
        }
        public bool isPatientAccNo
        {
            get { return patientAccNo; }
            set { patientAccNo = value; }
        }
        
        public bool isRoomNumber
        {
            get { return roomNumber; }
            set { roomNumber = value; }
        }
        public bool isSocialSN
        {
            get { return socialSN; }
            set { socialSN = value; }
        }
        public bool isMRNumber
        {
            get { return mRNumber; }
            set { mRNumber = value; }
        }
        /// <summary>
        /// isTempPath and isTempName are bool flags, separate from the TemplatePath and
        /// TemplateName strings.
        /// </summary>
        public bool isTempPath
        {
            get { return tempPath; }
            set { tempPath = value; }
        }
        public bool isTempName
        {
            get { return tempName; }
            set { tempName = value; }
        }
        public bool isWorkType
        {
            get { return workType; }
            set { workType = value; }
        }
        /// <summary>
        /// isSubSet and isWorkType have no tF counterpart, so there is no isSubSet1 or isWorkType1.
        /// </summary>
        public bool isSubSet
        {
            get { return subSet; }
            set { subSet = value; }
        }
        public bool isPMName
        {
            get { return pMidName; }
            set { pMidName = value; }
        }
        public bool isPLName
        {
            get { return pLName; }
            set { pLName = value; }
        }
        public bool isPFName
        {
            get { return pFName; }
            set { pFName = value; }
        }

        public string Dictator
        {
            get { return dictator; }
            set { dictator = value; }
        }
        /// <summary>
        /// Hospital, Dictator, TemplateName and JobNumber are plain pass-through strings with no
        /// trimming or validation.
        /// </summary>
        public string Hospital
        {
            get { return hospital; }
            set { hospital = value; }
        }
        public string TemplateName
        {
            get { return templateName; }
            set { templateName = value; }
        }
        public string JobNumber
        {
            get { return jobNumber; }
            set { jobNumber = value; }
        }
        /// <summary>
        /// JobNumberTemp backs tempJobNo and is separate from JobNumber; setting one never changes
        /// the other.
        /// </summary>
        public string JobNumberTemp
        {
            get { return tempJobNo; }
            set { tempJobNo = value; }
        }

    }
}
