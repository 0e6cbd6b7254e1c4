/*
 * Holds a flat set of values, each in a private field that is reached only through a public
 * get/set property. Each property stores and returns its value unchanged: there is no check,
 * conversion or cross-field logic, so properties can be assigned in any order. A new instance
 * keeps every language default: ints and the float start at 0, strings start as null, and DateTime
 * values start at DateTime.MinValue. Because of this, a reader cannot tell a value that was never
 * assigned from one that was set to that default.
 */
using System;
namespace AlraDex.Business
   {
    /// <summary>
    /// The class has no behaviour beyond storage. Its only constructor takes no arguments and sets
    /// nothing, so callers fill an instance by assigning properties one at a time.
    /// </summary>
    public class PropertyMain
      {
        /// <summary>
        /// These fields have no access modifier, so they are private. Outside code reaches them
        /// only through the lower-case properties below, whose names often differ from the field
        /// names only by case. UploadFileFormat is a string, while FileFormat further down is a
        /// separate int, and the two never share a value.
        /// </summary>
        string UploadFileFormat,Dictator;
        /// <summary>
        /// Length is the only float in the class and is returned exactly as stored. A float keeps
        /// about seven significant digits, so an assigned 16777217 reads back as 16777216.
        /// </summary>
        float Length;
        /// <summary>
        /// All of these ints start at 0. No property limits their range, so negative or very large
        /// codes are stored as given. Abbrevation and AccountID here are ints, while Abbrevation1
        /// and AccountID1 in the string list are separate fields.
        /// </summary>
        int Tid,FileFormat,EId,Lid,CUID,Gender,Uploadright,UpdatedUID,Usertype,Usermode,Maritalstatus,Workstn,Status,Mark,RtnCode,
            ActiveStatus,LineCount,Cid,Jlid,Diid,Delstatus,Assignedto,Jobstatus,Condition,Lcmode,Abbrevation,AccountID,Cumid;
        /// <summary>
        /// DateTime is a value type, so these fields are never null. Until assigned they hold
        /// DateTime.MinValue, which is the only way to spot an unset time.
        /// </summary>
        DateTime DownloadTime,CreateTime,TurnATime,AssignedTime,Dob;
        /// <summary>
        /// Strings stay null until assigned, and an empty string is kept distinct from null. Values
        /// are stored as passed, with no trimming or length limit. Createdate and Updatedate are
        /// plain text, unlike the DateTime fields above, so any format is accepted.
        /// </summary>
        string EmployeeID, FirstName, MpnNumber, MiddleName, LastName, EmpCode, Initial, Qa1, Qa2, Address, Phone, Email, Nationality,
            Qualif,EmergencyContactPerson,Createdate,Updatedate,Company,strCreateNewCompany,strCreateNewAuthor,DesignationOfCP,Userid,
            Password,TempalePath,UploadPath,VoicePath,Shortname,Ipaddress,Fax,Clientusername,ClientDesig,Department,TemplateName,
            Abbrevation1,AccountID1,Jobno,Record1,Record2,Record3,Finalfilename;
        
        /// <summary>
        /// Pass-through to Uploadright. Any int is accepted, and 0 is also what an untouched
        /// instance returns.
        /// </summary>
        public int uploadright
          {
            get
              {
                return Uploadright;
              }
            set
              {
                Uploadright = value;
              }
          }
        
        /// <summary>
        /// Backs Usermode, an int. It is independent of userType below, and setting one never
        /// changes the other.
        /// </summary>
        public int userMode
          {
            get
              {
                return Usermode;
              }
            set
              {
                Usermode = value;
              }
          }
        /// <summary>
        /// Reads and writes the UploadFileFormat string field. It shares nothing with the int
        /// fileformat property further down.
        /// </summary>
        public string uploadfilename
          {
            get
              {
                return UploadFileFormat;
              }
            set
              {
                UploadFileFormat = value;
              }
          }
        public string dictator
          {
            get
              {
                return Dictator;
              }
            set
              {
                Dictator = value;
              }
          }
       
       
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
        public int lid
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
        public string templatename
        {
            get
            {
                return TemplateName;
            }
            set
            {
                TemplateName = value;
            }
        }
        public int cumid
        {
            get
            {
                return Cumid;
            }
            set
            {
                Cumid = value;
            }
        }
        public string shortname
        {
            get
            {
                return Shortname;
            }
            set
            {
                Shortname = value;
            }
        }
        public string middlename
        {
            get
            {
                return MiddleName;
            }
            set
            {
                MiddleName = value;
            }
        }
        public string mpnNumber
        {
            get
            {
                return MpnNumber;
            }
            set
            {
                MpnNumber = value;
            }
        }
        public string ipaddress
        {
            get
            {
                return Ipaddress;
            }
            set
            {
                Ipaddress = value;
            }
        }
        /// <summary>
        /// Each DateTime property here copies a value in and out of its own field. None is derived
        /// from another, so turnatime is not computed from createtime or assignedtime.
        /// </summary>
        public DateTime downloadtime
        {
            get
            {
                return DownloadTime;
            }
            set
            {
                DownloadTime = value;
            }
        }
        public DateTime createtime
        {
            get
            {
                return CreateTime;
            }
            set
            {
                CreateTime = value;
            }
        }
        public DateTime turnatime
        {
            get
            {
                return TurnATime;
            }
            set
            {
                TurnATime = value;
            }
        }
        public DateTime assignedtime
        {
            get
            {
                return AssignedTime;
            }
            set
            {
                AssignedTime = value;
            }
        }
        public string finalfilename
        {
            get
            {
                return Finalfilename;
            }
            set
            {
                Finalfilename = value;
            }
        }
        public string jobno
        {
            get
            {
                return Jobno;
            }
            set
            {
                Jobno = value;
            }
        }
        public string record1
        {
            get
            {
                return Record1;
            }
            set
            {
                Record1 = value;
            }
        }
        public string record2
        {
            get
            {
                return Record2;
            }
            set
            {
                Record2 = value;
            }
        }
        public string record3
        {
            get
            {
                return Record3;
            }
            set
            {
                Record3 = value;
            }
        }
        /// <summary>
        /// Returns the float as stored, so precision lost on assignment is not recovered here.
        /// </summary>
        public float length
        {
            get
            {
                return Length;
            }
            set
            {
                Length = value;
            }
        }
        /// <summary>
        /// jlid, diid, delstatus, jobstatus, assignedto and condition each back a separate int. No
        /// property here ties the value of one to another.
        /// </summary>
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
        public int diid
        {
            get
            {
                return Diid;
            }
            set
            {
                Diid = value;
            }
        }
        public int delstatus
        {
            get
            {
                return Delstatus;
            }
            set
            {
                Delstatus = value;
            }
        }
        public int jobstatus
        {
            get
            {
                return Jobstatus;
            }
            set
            {
                Jobstatus = value;
            }
        }
        public int assignedto
        {
            get
            {
                return Assignedto;
            }
            set
            {
                Assignedto = value;
            }
        }
        public int condition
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
        public string userid
        {
            get
            {
                return Userid;
            }
            set
            {
                Userid = value;
            }
        }
        /// <summary>
        /// Backs AccountID1, a string. The int accounid property below uses the separate AccountID
        /// field.
        /// </summary>
        public string accountid1
        {
            get
            {
                return AccountID1;
            }
            set
            {
                AccountID1 = value;
            }
        }
        /// <summary>
        /// Backs the string Abbrevation1. The int abbrevation property further down has its own
        /// field, so the two can hold unrelated values.
        /// </summary>
        public string abbreviation1
        {
            get
            {
                return Abbrevation1;
            }
            set
            {
                Abbrevation1 = value;
            }
        }
        public string clientusername
        {
            get
            {
                return Clientusername;
            }
            set
            {
                Clientusername = value;
            }
        }
        public string department
        {
            get
            {
                return Department;
            }
            set
            {
                Department = value;
            }
        }
        public string clientdesig
        {
            get
            {
                return ClientDesig;
            }
            set
            {
                ClientDesig = value;
            }
        }
        /// <summary>
        /// createNewAuthor and createNewCompany use the str-prefixed fields. They are separate from
        /// the company property, which backs Company.
        /// </summary>
        public string createNewAuthor
        {
            get
            {
                return strCreateNewAuthor;
            }
            set
            {
                strCreateNewAuthor = value;
            }
        }
        public string createNewCompany
        {
            get
            {
                return strCreateNewCompany;
            }
            set
            {
                strCreateNewCompany = value;
            }
        }
        public string company
        {
            get
            {
                return Company;
            }
            set
            {
                Company = value;
            }
        }
        
        /// <summary>
        /// Int counterpart held apart from abbreviation1; it defaults to 0 rather than null.
        /// </summary>
        public int abbrevation
        {
            get
            {
                return Abbrevation;
            }
            set
            {
                Abbrevation = value;
            }
        }
        public int lcmode
        {
            get
            {
                return Lcmode;
            }
            set
            {
                Lcmode = value;
            }
        }
        /// <summary>
        /// Reads and writes the int AccountID field.
        /// </summary>
        public int accounid
        {
            get
            {
                return AccountID;
            }
            set
            {
                AccountID = value;
            }
        }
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
         public int cid
          {
            get
              {
                return Cid;
              }
            set
              {
                Cid = value;
              }
          }
         public int linecount
          {
            get
              {
                return LineCount;
              }
            set
              {
                LineCount = value;
              }
          }
        public int activestatus
          {
            get
              {
                return ActiveStatus;
              }
            set
              {
                ActiveStatus = value;
              }
          }
        /// <summary>
        /// Backs the field spelled TempalePath. The path is stored as given and is not checked
        /// against the file system.
        /// </summary>
        public string templatepath
          {
            get
              {
                return TempalePath;
              }
            set
              {
                TempalePath = value;
              }
          }
        public string uploadpath
          {
            get
              {
                return UploadPath;
              }
            set
              {
                UploadPath = value;
              }
          }
        public string voicepath
          {
            get
              {
                return VoicePath;
              }
            set
              {
                VoicePath = value;
              }
          }
        /// <summary>
        /// Stored as plain text with no format check, like phone and eMail.
        /// </summary>
        public string fax
          {
            get
              {
                return Fax;
              }
            set
              {
                Fax = value;
              }
          }

        /// <summary>
        /// Backs the DesignationOfCP field.
        /// </summary>
        public string designationcp
        {
            get
            {
                return DesignationOfCP;
            }
            set
            {
                DesignationOfCP = value;
            }
        }
        /// <summary>
        /// Stores and returns the string exactly as assigned. Nothing in this class transforms it.
        /// </summary>
        public string password
          {
            get
              {
                return Password;
              }
            set
              {
                Password = value;
              }
          }
        public string firstName
          {
            get
              {
                return FirstName;
              }
            set
              {
                FirstName = value;
              }
          }
          /// <summary>
          /// Int field FileFormat. It is not linked to the uploadfilename string.
          /// </summary>
          public int fileformat
          {
              get
              {
                  return FileFormat;
              }
              set
              {
                  FileFormat = value;
              }
         }
          public int eid
          {
              get
              {
                  return EId;
              }
              set
              {
                  EId = value;
              }
         }

          public string employeeID
          {
              get
              {
                  return EmployeeID;
              }
              set
              {
                  EmployeeID = value;
              }
          }
          public string lastName
          {
              get
              {
                  return LastName;
              }
              set
              {
                  LastName = value;
              }
          }
          public string empCode
          {
              get
              {
                  return EmpCode;
              }
              set
              {
                  EmpCode = value;
              }
          }
          /// <summary>
          /// Int Usertype, kept apart from the Usermode value behind userMode.
          /// </summary>
          public int userType
          {
              get
              {
                  return Usertype;
              }
              set
              {
                  Usertype = value;
              }
          }
          public string eMail
          {
              get
              {
                  return Email;
              }
              set
              {
                  Email = value;
              }
         }
          /// <summary>
          /// Returns DateTime.MinValue until assigned. No age or range check is made.
          /// </summary>
          public DateTime dob
          {
              get
              {
                  return Dob;
              }
              set
              {
                  Dob = value;
              }
         }
          /// <summary>
          /// Backs the single field Initial, even though the property name is plural.
          /// </summary>
          public string initials
          {
              get
              {
                  return Initial;
              }
              set
              {
                  Initial = value;
              }
          }
          public string qa1
          {
              get
              {
                  return Qa1;
              }
              set
              {
                  Qa1 = value;
              }
          }
          public string qa2
          {
              get
              {
                  return Qa2;
              }
              set
              {
                  Qa2 = value;
              }
          }
          public string address
          {
              get
              {
                  return Address;
              }
              set
              {
                  Address = value;
              }
          }
          public int maritalStatus
          {
              get
              {
                  return Maritalstatus;
              }
              set
              {
                  Maritalstatus = value;
              }
         }
          public string qualif
          {
              get
              {
                  return Qualif;
              }
              set
              {
                  Qualif = value;
              }
          }
          /// <summary>
          /// Reads and writes EmergencyContactPerson.
          /// </summary>
          public string ePersonName 
          {
              get
              {
                  return EmergencyContactPerson;
              }
              set
              {
                  EmergencyContactPerson = value;
              }
          }
          public string phone
          {
              get
              {
                  return Phone;
              }
              set
              {
                  Phone = value;
              }
          }
          public int gender
          {
              get
              {
                  return Gender;
              }
              set
              {
                  Gender = value;
              }
          }
          public string nationality
          {
              get
              {
                  return Nationality;
              }
              set
              {
                  Nationality = value;
              }
          }
          public int workstn
          {
              get
              {
                  return Workstn;
              }
              set
              {
                  Workstn = value;
              }
         }
          public int updatedUID
          {
              get
              {
                  return UpdatedUID;
              }
              set
              {
                  UpdatedUID = value;
              }
          }
          /// <summary>
          /// createdate and updatedate hold text, not DateTime. Nothing parses or compares them, so
          /// an updatedate earlier than createdate is stored without complaint.
          /// </summary>
          public string createdate
          {
              get
              {
                  return Createdate;
              }
              set
              {
                  Createdate = value;
              }
          }
          public string updatedate
          {
              get
              {
                  return Updatedate;
              }
              set
              {
                  Updatedate = value;
              }
          }
          /// <summary>
          /// RtnCode starts at 0. Because this class never sets it, 0 also means the value was
          /// never assigned.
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
          public int mark
          {
              get
              {
                  return Mark;
              }
              set
              {
                  Mark = value;
              }
          }
          public int status
          {
              get
              {
                  return Status;
              }
              set
              {
                  Status = value;
              }
          }
          /// <summary>
          /// The body is empty, so no field is given a starting value and the language defaults
          /// listed for the fields apply.
          /// </summary>
          public PropertyMain()
            {
            }
      }
  }
