/*
 * Holds one large mutable set of values, each in a private field reached only through a public
 * get/set property that stores and returns the value unchanged. Many items exist in several
 * parallel forms kept in separate fields. For example, the MR number has a string behind
 * strMRNumber, a second string behind strMRNumber1, an int behind mrnumber and another int behind
 * hmrno, so writing one form never updates the others. A few properties do share a field:
 * DateOfDischarge and dtDateOfDischarge use the same field, as do patientacno and patientaccNo.
 * Writing through either of a shared pair changes what both return. No constructor is declared, so
 * the default parameterless one leaves ints at 0, strings null and DateTimes at DateTime.MinValue.
 */
using System;

namespace AlraDex.Business
{
    /// <summary>
    /// The type has no methods. Every member is a field or a pass-through property, so nothing
    /// validates or derives values.
    /// </summary>
    public class TemplateClass
    {
        /// <summary>
        /// These three strings have int counterparts among the int fields below (credentials,
        /// subjectnameformat, dictatorid). Each pair is stored separately.
        /// </summary>
        string strcredentials,strsubjectnameformat,strdictatorid;
        /// <summary>
        /// All of these start as null. length here is a string exposed through strLength, so it is
        /// text, not a number. Several names differ from int fields below only by case, for example
        /// mRNumber versus MRNumber and mTInitial versus MTInitial. C# treats these as distinct
        /// fields, and they never share a value.
        /// </summary>
        string PatientFName, PatientLName, PatientMidName, Worktype, TempName, TempPath, Oldpwd, Newpwd, IPAddress, strjobno, strAppend, strUploadUsr,
            length, mRNumber, accNumber, socialSNumber, roomNumber, attendingPhysician, refPhysician, dictatingPhysician, cC1, cC2, cC3, subSet, title, location,
            expCost, cReqNo, JobNo, StrKeyField, StrShortName, Hospital, Initials, QA1, mTInitial, qAInitial, suInitial, dicInitial;
        /// <summary>
        /// All start at 0. The H-prefixed ints and the DO-prefixed ints each have their own
        /// property, independent of the DateTime and string fields with similar names.
        /// </summary>
        int sectionbreak, Jlid, subjectnameformat, credentials, dictatorid, Condition, Lid, DictatePhysician, MTInitial, QAInitial, SupInitial, DictatorIni,
            PFName, PLName, PMName, DOAdmission, Tid, DOB, DODictation, DODischarge, DOInjury, DOOperation, DOVisit, DOTranscription, RtnCode, MRNumber, SSN,
            RoomNo, PatientAccNo, AttendPhysician, ReferPhysician, CUID, UId, intWordCount, intLineCount, intCharCount, intCharWithSpace, TempSubset,
            HFName, HLName, HMName, HMRNo, HSSN, HRoomNo, HPatientAcNo, HDOAdmision,HDOB,HDODictation,HDOInjury,HDOOperation,HDOTransc,HDOVisit,HDODischarge;

       
        /// <summary>
        /// These back the admission, dateob, visit and dictation properties. They are separate from
        /// the dtDateOf... properties, so the same date can be set in one place and stay MinValue
        /// in the other.
        /// </summary>
        DateTime Admission1, DateOB1, Visit1, Dicatation1;
        #region Properties
        /// <summary>
        /// String form of the subject name format. The int SubjectNameFormat below is independent.
        /// </summary>
        public string strSubjectNameFormat
        {
            get
            {
                return strsubjectnameformat;
            }
            set
            {
                strsubjectnameformat = value;
            }
        }
        public int SubjectNameFormat
        {
            get
            {
                return subjectnameformat;
            }
            set
            {
                subjectnameformat = value;
            }
        }
        /// <summary>
        /// Plain int with a default of 0. No allowed set of values is enforced here.
        /// </summary>
        public int SectionBreak
        {
            get
            {
                return sectionbreak;
            }
            set
            {
                sectionbreak = value;
            }
        }
        /// <summary>
        /// strCredential and Credential are a string and an int held in different fields. Keeping
        /// them consistent is up to the caller.
        /// </summary>
        public string strCredential
        {
            get
            {
                return strcredentials;
            }
            set
            {
                strcredentials = value;
            }
        }
        /// <summary>
        /// String form of the dictator id. It is kept apart from the int DictatorId and from the
        /// string Dictator near the end.
        /// </summary>
        public string strDictatorId
        {
            get
            {
                return strdictatorid;
            }
            set
            {
                strdictatorid = value;
            }
        }
        public int Credential
        {
            get
            {
                return credentials;
            }
            set
            {
                credentials = value;
            }
        }
        public int DictatorId
        {
            get
            {
                return dictatorid;
            }
            set
            {
                dictatorid = value;
            }
        }
        /// <summary>
        /// This field is declared next to its property, unlike the grouped fields at the top. Its
        /// position makes no difference to behaviour.
        /// </summary>
        string loginId;
        public string LoginId
        {
            get
            {
                return loginId;
            }
            set
            {
                loginId = value;
            }
        }
        /// <summary>
        /// UserMode is a string in this class, while PropertyMain.userMode is an int. Copying
        /// between the two needs an explicit conversion.
        /// </summary>
        string userMode;
        public string UserMode
        {
            get
            {
                return userMode;
            }
            set
            {
                userMode = value;
            }
        }

       
        /// <summary>
        /// This field is shared. DateOfDischarge and dtDateOfDischarge both read and write it, so
        /// assigning one and then reading the other returns the same DateTime.
        /// </summary>
        DateTime dateOfDischarge;
        public DateTime DateOfDischarge
        {
            get
            {
                return dateOfDischarge;
            }
            set
            {
                dateOfDischarge = value;
            }
        }

        /// <summary>
        /// Backs strjobno. The lower-case jobno property further down uses the separate JobNo
        /// field.
        /// </summary>
        public string StrJobNumber
        {
            get
            {
                return strjobno;
            }
            set
            {
                strjobno = value;
            }
        }
        /// <summary>
        /// StrUploadUser and StrAppendUser each hold their own string and do not affect each other.
        /// </summary>
        public string StrUploadUser
        {
            get
            {
                return strUploadUsr;
            }
            set
            {
                strUploadUsr = value;
            }
        }
        public string StrAppendUser
        {
            get
            {
                return strAppend;
            }
            set
            {
                strAppend = value;
            }
        }
        /// <summary>
        /// Exposes the string field named length. Whatever text is assigned comes back unchanged,
        /// with no numeric parsing.
        /// </summary>
        public string strLength
        {
            get
            {
                return length;
            }
            set
            {
                length = value;
            }
        }

    
       
           /// <summary>
           /// Backing fields for the properties whose names end in 1. Each is separate from the
           /// unsuffixed field of the same item, so for instance strMRNumber and strMRNumber1 can
           /// differ.
           /// </summary>
           string tFPatientFName, tFPatientLName, tFPatientMidName, tFMRNumber, tFAccNumber, tFSocialSNumber,
             tFRoomNumber, tFAttendingPhysician, tFRefPhysician, tFDictatingPhysician, tFMTInitial, tFQAInitial,
             tFSuInitial, tFDicInitial;

           /// <summary>
           /// Uses tFPatientMidName, not PatientMidName behind patientMidName.
           /// </summary>
           public string strPatientMidName1
           {
               get
               {
                   return tFPatientMidName;
               }
               set
               {
                   tFPatientMidName = value;
               }
           }
           public string strPatientFirstName1
           {
               get
               {
                   return tFPatientFName;
               }
               set
               {
                   tFPatientFName = value;
               }
           }
           public string strPatientLastName1
           {
               get
               {
                   return tFPatientLName;
               }
               set
               {
                   tFPatientLName = value;
               }
           }

           /// <summary>
           /// tFDateOfOperation is declared further down with the other date fields. Member order
           /// inside a class does not affect which field is used.
           /// </summary>
           public DateTime dtDateOfOperation1
           {
               get
               {
                   return tFDateOfOperation;
               }
               set
               {
                   tFDateOfOperation = value;
               }
           }
           public DateTime dtDateOfInjury1
           {
               get
               {
                   return tFDateOfInjury;
               }
               set
               {
                   tFDateOfInjury = value;
               }
           }
           public DateTime dtDateOfDictation1
           {
               get
               {
                   return tFDateOfDictation;
               }
               set
               {
                   tFDateOfDictation = value;
               }
           }
           public DateTime dtDateOfTranscription1
           {
               get
               {
                   return tFDateOfTranscription;
               }
               set
               {
                   tFDateOfTranscription = value;
               }
           }
           /// <summary>
           /// Uses tFDateOfDischarge, which is not the dateOfDischarge field shared by
           /// DateOfDischarge and dtDateOfDischarge. Setting dtDateOfDischarge1 leaves those two
           /// unchanged.
           /// </summary>
           public DateTime dtDateOfDischarge1
           {
               get
               {
                   return tFDateOfDischarge;
               }
               set
               {
                   tFDateOfDischarge = value;
               }
           }
           public DateTime dtDateOfVisit1
           {
               get
               {
                   return tFDateOfVisit;
               }
               set
               {
                   tFDateOfVisit = value;
               }
           }
           /// <summary>
           /// tFDateOfBirth is one of several birth-date values here, alongside dateOfBirth,
           /// DateOB1 and the ints DOB and HDOB. None is copied into another.
           /// </summary>
           public DateTime dtDateOfBirth1
           {
               get
               {
                   return tFDateOfBirth;
               }
               set
               {
                   tFDateOfBirth = value;
               }
           }
           public DateTime dtDateOfAdmission1
           {
               get
               {
                   return tFDateOfAdmission;
               }
               set
               {
                   tFDateOfAdmission = value;
               }
           }
           /// <summary>
           /// The tF initials strings are independent of the unsuffixed strMTInitial group and of
           /// the int mtInitial group.
           /// </summary>
           public string strMTInitial1
           {
               get
               {
                   return tFMTInitial;
               }
               set
               {
                   tFMTInitial = value;
               }
           }
           public string strQAInitial1
           {
               get
               {
                   return tFQAInitial;
               }
               set
               {
                   tFQAInitial = value;
               }
           }
           public string strSupInitial1
           {
               get
               {
                   return tFSuInitial;
               }
               set
               {
                   tFSuInitial = value;
               }
           }
           public string strDictatorInitial1
           {
               get
               {
                   return tFDicInitial;
               }
               set
               {
                   tFDicInitial = value;
               }
           }

           /// <summary>
           /// String in tFDictatingPhysician. The int dictatePhysician property uses
           /// DictatePhysician instead.
           /// </summary>
           public string strDictatePhysician1
           {
               get
               {
                   return tFDictatingPhysician;
               }
               set
               {
                   tFDictatingPhysician = value;
               }
           }
           /// <summary>
           /// strMRNumber1 through strRefPhysician1 each back their own tF field. Nothing in the
           /// class fills them from the unsuffixed versions.
           /// </summary>
           public string strMRNumber1
           {
               get
               {
                   return tFMRNumber;
               }
               set
               {
                   tFMRNumber = value;
               }
           }
           public string strAccNumber1
           {
               get
               {
                   return tFAccNumber;
               }
               set
               {
                   tFAccNumber = value;
               }
           }
           public string strSSN1
           {
               get
               {
                   return tFSocialSNumber;
               }
               set
               {
                   tFSocialSNumber = value;
               }
           }
           public string strRoomNumber1
           {
               get
               {
                   return tFRoomNumber;
               }
               set
               {
                   tFRoomNumber = value;
               }
           }
           public string strAttendingPhysician1
           {
               get
               {
                   return tFAttendingPhysician;
               }
               set
               {
                   tFAttendingPhysician = value;
               }
           }
           public string strRefPhysician1
           {
               get
               {
                   return tFRefPhysician;
               }
               set
               {
                   tFRefPhysician = value;
               }
           }
           /// <summary>
           /// A single declaration holding both the unsuffixed and the tF-prefixed date fields. All
           /// of them start at DateTime.MinValue.
           /// </summary>
           DateTime dateOfOperation, dateOfInjury, dateOfDictation, dateOfTranscription, tFDateOfOperation, tFDateOfInjury, tFDateOfDictation,
         tFDateOfTranscription,tFDateOfDischarge, dateOfVisit, dateOfBirth, dateOfAdmission, tFDateOfVisit, tFDateOfBirth, tFDateOfAdmission;
           public DateTime dtDateOfOperation
           {
               get
               {
                   return dateOfOperation;
               }
               set
               {
                   dateOfOperation = value;
               }
           }
           public DateTime dtDateOfInjury
           {
               get
               {
                   return dateOfInjury;
               }
               set
               {
                   dateOfInjury = value;
               }
           }
           public DateTime dtDateOfDictation
           {
               get
               {
                   return dateOfDictation;
               }
               set
               {
                   dateOfDictation = value;
               }
           }
           public DateTime dtDateOfTranscription
           {
               get
               {
                   return dateOfTranscription;
               }
               set
               {
                   dateOfTranscription = value;
               }
           }
           /// <summary>
           /// Returns dateOfDischarge, the same field behind DateOfDischarge. For example,
           /// DateOfDischarge = d followed by reading dtDateOfDischarge yields d.
           /// </summary>
           public DateTime dtDateOfDischarge
           {
               get
               {
                   return dateOfDischarge;
               }
               set
               {
                   dateOfDischarge = value;
               }
           }
           public DateTime dtDateOfVisit
           {
               get
               {
                   return dateOfVisit;
               }
               set
               {
                   dateOfVisit = value;
               }
           }
           public DateTime dtDateOfBirth
           {
               get
               {
                   return dateOfBirth;
               }
               set
               {
                   dateOfBirth = value;
               }
           }
           /// <summary>
           /// The unsuffixed dtDateOf... properties each use their own lower-case field. Only
           /// discharge is shared with another property.
           /// </summary>
           public DateTime dtDateOfAdmission
           {
               get
               {
                   return dateOfAdmission;
               }
               set
               {
                   dateOfAdmission = value;
               }
           }
           /// <summary>
           /// String initials. The int properties mtInitial, qaInitial, supInitial and dictatorIni
           /// hold separate values.
           /// </summary>
           public string strMTInitial
           {
               get
               {
                   return mTInitial;
               }
               set
               {
                   mTInitial = value;
               }
           }
           public string strQAInitial
           {
               get
               {
                   return qAInitial;
               }
               set
               {
                   qAInitial = value;
               }
           }
           public string strSupInitial
           {
               get
               {
                   return suInitial;
               }
               set
               {
                   suInitial = value;
               }
           }
           public string strDictatorInitial
           {
               get
               {
                   return dicInitial;
               }
               set
               {
                   dicInitial = value;
               }
           }

           /// <summary>
           /// Backs the string dictatingPhysician. It is unrelated to the int DictatePhysician.
           /// </summary>
           public string strDictatePhysician
           {
               get
               {
                   return dictatingPhysician;
               }
               set
               {
                   dictatingPhysician = value;
               }
           }
           /// <summary>
           /// String mRNumber, not the int MRNumber behind mrnumber.
           /// </summary>
           public string strMRNumber
           {
               get
               {
                   return mRNumber;
               }
               set
               {
                   mRNumber = value;
               }
           }
           public string strAccNumber
           {
               get
               {
                   return accNumber;
               }
               set
               {
                   accNumber = value;
               }
           }
           /// <summary>
           /// Stores the string socialSNumber as given, with no format check.
           /// </summary>
           public string strSSN
           {
               get
               {
                   return socialSNumber;
               }
               set
               {
                   socialSNumber = value;
               }
           }
           public string strRoomNumber
           {
               get
               {
                   return roomNumber;
               }
               set
               {
                   roomNumber = value;
               }
           }
           public string strAttendingPhysician
           {
               get
               {
                   return attendingPhysician;
               }
               set
               {
                   attendingPhysician = value;
               }
           }
           public string strRefPhysician
           {
               get
               {
                   return refPhysician;
               }
               set
               {
                   refPhysician = value;
               }
           }
           /// <summary>
           /// strCC1, strCC2 and strCC3 each hold one independent string. Filling one does not
           /// shift values into the others.
           /// </summary>
           public string strCC1
           {
               get
               {
                   return cC1;
               }
               set
               {
                   cC1 = value;
               }
           }
           public string strCC2
           {
               get
               {
                   return cC2;
               }
               set
               {
                   cC2 = value;
               }
           }
           public string strCC3
           {
               get
               {
                   return cC3;
               }
               set
               {
                   cC3 = value;
               }
           }
           /// <summary>
           /// String subSet. The int tempSubSet near the H-prefixed properties is separate.
           /// </summary>
           public string strSubSet
           {
               get
               {
                   return subSet;
               }
               set
               {
                   subSet = value;
               }
           }
           public string strTitle
           {
               get
               {
                   return title;
               }
               set
               {
                   title = value;
               }
           }
           public string strLocation
           {
               get
               {
                   return location;
               }
               set
               {
                   location = value;
               }
           }
           /// <summary>
           /// Backs expCost. The value is text, so any numeric meaning has to be parsed by the
           /// reader.
           /// </summary>
           public string strExpCos
           {
               get
               {
                   return expCost;
               }
               set
               {
                   expCost = value;
               }
           }
           public string strCreqNo
           {
               get
               {
                   return cReqNo;
               }
               set
               {
                   cReqNo = value;
               }
           }
           /// <summary>
           /// Backs Initials. It is independent of every initials pair below and above.
           /// </summary>
           public string initials
           {
               get
               {
                   return Initials;
               }
               set
               {
                   Initials = value;
               }
           }
           /// <summary>
           /// Reads and writes the QA1 field.
           /// </summary>
           public string qa
           {
               get
               {
                   return QA1;
               }
               set
               {
                   QA1 = value;
               }
           }
           /// <summary>
           /// Exposes the int Condition field under the plural name conditions.
           /// </summary>
           public int conditions
           {
               get
               {
                   return Condition;
               }
               set
               {
                   Condition = value;
               }
           }
           /// <summary>
           /// Backs DateOB1. dtDateOfBirth and the int dob keep their own values.
           /// </summary>
           public DateTime dateob
           {
               get
               {
                   return DateOB1;
               }
               set
               {
                   DateOB1 = value;
               }
           }
           /// <summary>
           /// Backs Hospital. HospitalName near the end uses the separate hospitalName field.
           /// </summary>
           public string hospital
           {
               get
               {
                   return Hospital;
               }
               set
               {
                   Hospital = value;
               }
           }
           public string strShortName
           {
               get
               {
                   return StrShortName;
               }
               set
               {
                   StrShortName = value;
               }
           }
           /// <summary>
           /// Plain string with no uniqueness check here.
           /// </summary>
           public string strKeyField
           {
               get
               {
                   return StrKeyField;
               }
               set
               {
                   StrKeyField = value;
               }
           }
           /// <summary>
           /// Backs JobNo, independent of StrJobNumber and its strjobno field.
           /// </summary>
           public string jobno
           {
               get
               {
                   return JobNo;
               }
               set
               {
                   JobNo = value;
               }
           }
           /// <summary>
           /// Backs the field spelled Dicatation1. dtDateOfDictation uses dateOfDictation, so the
           /// two can differ.
           /// </summary>
           public DateTime dictation
           {
               get
               {
                   return Dicatation1;
               }
               set
               {
                   Dicatation1 = value;
               }
           }
           public DateTime visit
           {
               get
               {
                   return Visit1;
               }
               set
               {
                   Visit1 = value;
               }
           }
           public DateTime admission
           {
               get
               {
                   return Admission1;
               }
               set
               {
                   Admission1 = value;
               }
           }
           /// <summary>
           /// Backs PatientFName. strPatientFirstName1 uses tFPatientFName, while pfname and
           /// hpfname are ints with their own fields.
           /// </summary>
           public string strPatientFirstName
           {
               get
               {
                   return PatientFName;
               }
               set
               {
                   PatientFName = value;
               }
           }
           public string strPatientLastName
           {
               get
               {
                   return PatientLName;
               }
               set
               {
                   PatientLName = value;
               }
           }
           /// <summary>
           /// Backs PatientMidName.
           /// </summary>
           public string patientMidName
           {
               get
               {
                   return PatientMidName;
               }
               set
               {
                   PatientMidName = value;
               }
           }
           public string ipAddress
           {
               get
               {
                   return IPAddress;
               }
               set
               {
                   IPAddress = value;
               }
           }
           /// <summary>
           /// oldpwd and newPwd are stored independently. Nothing here compares them or requires
           /// them to differ.
           /// </summary>
           public string oldpwd
           {
               get
               {
                   return Oldpwd;
               }
               set
               {
                   Oldpwd = value;
               }
           }
           public string newPwd
           {
               get
               {
                   return Newpwd;
               }
               set
               {
                   Newpwd = value;
               }
           }
           /// <summary>
           /// Int TempSubset, kept apart from the string strSubSet.
           /// </summary>
           public int tempSubSet
           {
               get
               {
                   return TempSubset;
               }
               set
               {
                   TempSubset = value;
               }
           }

           /// <summary>
           /// The h-prefixed properties from here on each wrap the matching H-prefixed int field.
           /// </summary>
           public int hpfname
           {
               get
               {
                   return HFName;
               }
               set
               {
                   HFName = value;
               }
           }
           /// <summary>
           /// Backs the int Tid, which starts at 0.
           /// </summary>
           public int tid
           {
               get
               {
                   return Tid;
               }
               set
               {
                   Tid = value;
               }
           }
           
           public int jlid
           {
               get
               {
                   return Jlid;
               }
               set
               {
                   Jlid = value;
               }
           }
           public int hplname
           {
               get
               {
                   return HLName;
               }
               set
               {
                   HLName = value;
               }
           }
           public int hpmname
           {
               get
               {
                   return HMName;
               }
               set
               {
                   HMName = value;
               }
           }
           public int hmrno
           {
               get
               {
                   return HMRNo;
               }
               set
               {
                   HMRNo = value;
               }
           }
           public int hssn
           {
               get
               {
                   return HSSN;
               }
               set
               {
                   HSSN = value;
               }
           }
           public int hroomno
           {
               get
               {
                   return HRoomNo;
               }
               set
               {
                   HRoomNo = value;
               }
           }
           public int hpatientacno
           {
               get
               {
                   return HPatientAcNo;
               }
               set
               {
                   HPatientAcNo = value;
               }
           }
           /// <summary>
           /// Backs the field spelled HDOAdmision.
           /// </summary>
           public int hdoadmision
           {
               get
               {
                   return HDOAdmision;
               }
               set
               {
                   HDOAdmision = value;
               }
           }           
           public int hdob
           {
               get
               {
                   return HDOB;
               }
               set
               {
                   HDOB = value;
               }
           }
           public int hdodictation
           {
               get
               {
                   return HDODictation;
               }
               set
               {
                   HDODictation = value;
               }
           }
           public int hdoinjury
           {
               get
               {
                   return HDOInjury;
               }
               set
               {
                   HDOInjury = value;
               }
           }
           public int hdooperation
           {
               get
               {
                   return HDOOperation;
               }
               set
               {
                   HDOOperation = value;
               }
           }

           /// <summary>
           /// Backs HDOTransc.
           /// </summary>
           public int hdotranscription
           {
               get
               {
                   return HDOTransc;
               }
               set
               {
                   HDOTransc = value;
               }
           }
           public int hdovisit
           {
               get
               {
                   return HDOVisit;
               }
               set
               {
                   HDOVisit = value;
               }
           }
           public int hdodischarge
           {
               get
               {
                   return HDODischarge;
               }
               set
               {
                   HDODischarge = value;
               }
           }
           
       /// <summary>
       /// tempname and temppath hold separate strings. A path is not derived from a name or checked
       /// to exist.
       /// </summary>
       public string tempname
        {
            get
            {
                return TempName;
            }
            set
            {
                TempName = value;
            }
        }
       public string temppath
        {
            get
            {
                return TempPath;
            }
            set
            {
                TempPath = value;
            }
        }
        /// <summary>
        /// cuid and uid back the separate CUID and UId fields.
        /// </summary>
        public int cuid
        {
            get
            {
                return CUID;
            }
            set
            {
                CUID = value;
            }
        }
        public int uid
        {
            get
            {
                return UId;
            }
            set
            {
                UId = value;
            }
        }
        public int pmname
        {
            get
            {
                return PMName;
            }
            set
            {
                PMName = value;
            }
        }
        public int pfname
        {
            get
            {
                return PFName;
            }
            set
            {
                PFName = value;
            }
        }
        public int plname
        {
            get
            {
                return PLName;
            }
            set
            {
                PLName = value;
            }
        }
        public int mrnumber
        {
            get
            {
                return MRNumber;
            }
            set
            {
                MRNumber = value;
            }
        }
        public int ssn
        {
            get
            {
                return SSN;
            }
            set
            {
                SSN = value;
            }
        }
        /// <summary>
        /// Reads and writes PatientAccNo, the same field as patientaccNo below. Setting patientacno
        /// = 5 makes patientaccNo return 5 as well.
        /// </summary>
        public int patientacno
        {
            get
            {
                return PatientAccNo;
            }
            set
            {
                PatientAccNo = value;
            }
        }
        public int roomno
        {
            get
            {
                return RoomNo;
            }
            set
            {
                RoomNo = value;
            }
        }
        /// <summary>
        /// Shares PatientAccNo with patientacno, so both names always return the same value.
        /// </summary>
        public int patientaccNo
        {
            get
            {
                return PatientAccNo;
            }
            set
            {
                PatientAccNo = value;
            }
        }
        public int attendphysician
        {
            get
            {
                return AttendPhysician;
            }
            set
            {
                AttendPhysician = value;
            }
        }
        public int referphysician
        {
            get
            {
                return ReferPhysician;
            }
            set
            {
                ReferPhysician = value;
            }
        }
        /// <summary>
        /// The DO-prefixed int properties each wrap their own field. They are unrelated to the
        /// DateTime properties with similar names.
        /// </summary>
        public int dotranscription
        {
            get
            {
                return DOTranscription;
            }
            set
            {
                DOTranscription = value;
            }
        }
        public int dovisit
        {
            get
            {
                return DOVisit;
            }
            set
            {
                DOVisit = value;
            }
        }
        public int dooperation
        {
            get
            {
                return DOOperation;
            }
            set
            {
                DOOperation = value;
            }
        }
        public int doinjury
         {
             get
             {
                 return DOInjury;
             }
             set
             {
                 DOInjury = value;
             }
        }
        public int dodischarge
         {
             get
             {
                 return DODischarge;
             }
             set
             {
                 DODischarge = value;
             }
        }
        public int dodictation
        {
            get
            {
                return DODictation;
            }
            set
            {
                DODictation = value;
            }
        }
        /// <summary>
        /// An int in this class, while PropertyMain.dob is a DateTime. It is also separate from
        /// dtDateOfBirth, dateob and hdob here.
        /// </summary>
        public int dob
        {
            get
            {
                return DOB;
            }
            set
            {
                DOB = value;
            }
        }
        public int doadmission
        {
            get
            {
                return DOAdmission;
            }
            set
            {
                DOAdmission = value;
            }
         }
        /// <summary>
        /// Backs the string Worktype, which starts as null.
        /// </summary>
        public string worktype
        {
            get
            {
                return Worktype;
            }
            set
            {
                Worktype = value;
            }
         }
         public int dictatorIni
        {
            get
            {
                return DictatorIni;
            }
            set
            {
                DictatorIni = value;
            }
         }
         public int supInitial
         {
             get
             {
                 return SupInitial;
             }
             set
             {
                 SupInitial = value;
             }
         }
         public int qaInitial
         {
             get
             {
                 return QAInitial;
             }
             set
             {
                 QAInitial = value;
             }
         }
         public int mtInitial
         {
             get
             {
                 return MTInitial;
             }
             set
             {
                 MTInitial = value;
             }
         }
         /// <summary>
         /// Int form of the dictating physician, held apart from the string strDictatePhysician.
         /// </summary>
         public int dictatePhysician
         {
             get
             {
                 return DictatePhysician;
             }
             set
             {
                 DictatePhysician = value;
             }
         }
         /// <summary>
         /// Exposes the int Lid under the name intLid.
         /// </summary>
         public int intLid
         {
             get
             {
                 return Lid;
             }
             set
             {
                 Lid = value;
             }
         }
         /// <summary>
         /// Backs RtnCode. Its default of 0 looks the same as an explicitly assigned 0.
         /// </summary>
         public int rtncode
         {
             get
             {
                 return RtnCode;
             }
             set
             {
                 RtnCode = value;
             }
         }
         /// <summary>
         /// The four count properties are independent ints. Nothing here computes them from text or
         /// keeps IntCharWithSpace at or above IntCharCount.
         /// </summary>
         public int IntWordCount
         {
             get
             {
                 return intWordCount;
             }
             set
             {
                 intWordCount = value;
             }
         }
         public int IntLineCount
         {
             get
             {
                 return intLineCount;
             }
             set
             {
                 intLineCount = value;
             }
         }
         public int IntCharCount
         {
             get
             {
                 return intCharCount;
             }
             set
             {
                 intCharCount = value;
             }
         }
         public int IntCharWithSpace
         {
             get
             {
                 return intCharWithSpace;
             }
             set
             {
                 intCharWithSpace = value;
             }
         }
         /// <summary>
         /// Declared next to their properties. They are separate from any author or company fields
         /// in PropertyMain.
         /// </summary>
         string strWdAuthor, strWdCompany;
         public string StrWdAuthor
         {
             get
             {
                 return strWdAuthor;
             }
             set
             {
                 strWdAuthor = value;
             }
         }
         public string StrWdCompany
         {
             get
             {
                 return strWdCompany;
             }
             set
             {
                 strWdCompany = value;
             }
         }
         /// <summary>
         /// The field dictator and the property Dictator differ only by case. Both are distinct
         /// from strDictatorId and the int DictatorId.
         /// </summary>
         string dictator;
         public string Dictator
         {
             get
             {
                 return dictator;
             }
             set
             {
                 dictator = value;
             }
         }
         /// <summary>
         /// Backs hospitalName, independent of the hospital property's Hospital field.
         /// </summary>
         string hospitalName;
         public string HospitalName
         {
             get
             {
                 return hospitalName;
             }
             set
             {
                 hospitalName = value;
             }
         }
         /// <summary>
         /// Held as a string rather than a bool, so any text is accepted and stored unchanged.
         /// </summary>
         string directUpload;
         public string DirectUpload
         {
             get
             {
                 return directUpload;
             }
             set
             {
                 directUpload = value;
             }
         }
        #endregion
    }
}
