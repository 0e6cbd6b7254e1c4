-- AlraDex tables (MariaDB). Loaded first, then 02_seed.sql, then procedures/*.sql.
-- Conventions: DelStatus 0 = live, 1 = deleted (soft delete); UMode columns hold UserMode.UMID,
-- UType columns UserType.UTID, JStatus columns JobStatus.JSID; LID = Login.LID of the user acting.
-- Table names are case-sensitive here: write them as below.

DROP TABLE IF EXISTS UserType, UserMode, WorkStation, JobStatus, Login, Employee, Client, ClientUser,
  Doctor, EmpClient, AccountId, AbbreviationId, JobList, JobHistory, PatientInfo, Template, Feedback,
  ClientUserUpload, Test;

-- User types (sp_ddlcreateuser_test, sp_Jobflow_ddlBind, @utype/@logintype/@Utype of many callers).
CREATE TABLE UserType (
  UTID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TypeName VARCHAR(50) NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Working modes of an employee, "MT", "QA", "Sup" (sp_Bind_UserMode, @umode/@usermode of the job calls).
CREATE TABLE UserMode (
  UMID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ModeName VARCHAR(50) NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Work stations of employees (sp_SelWork, Employee.WorkStation).
CREATE TABLE WorkStation (
  WSID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  WSName VARCHAR(100) NOT NULL,
  DelStatus TINYINT NOT NULL DEFAULT 0
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Stages of a job (sp_JobstatusBind, JobList.JStatus).
CREATE TABLE JobStatus (
  JSID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StatusName VARCHAR(50) NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Sign-in accounts of employees and of client departments (sp_To_login, sp_changepassword,
-- sp_update_pwd, sp_showUserIdPassword*, sp_change_usermode, sp_signout_usermodechange).
CREATE TABLE Login (
  LID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UserID VARCHAR(200) NOT NULL,
  Pwd VARCHAR(200) COLLATE utf8mb4_bin NOT NULL,
  UType INT NOT NULL,
  UMode INT NULL,
  RefTable VARCHAR(20) NOT NULL,
  RefID INT NOT NULL,
  DelStatus TINYINT NOT NULL DEFAULT 0,
  IPAddress VARCHAR(200) NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedDate DATETIME NULL,
  UpdatedUID INT NULL,
  UNIQUE KEY UQ_login_userid (UserID),
  UNIQUE KEY UN_login_refid_reftable (RefID, RefTable)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Staff (CreateUser: sp_Add_Employee1, sp_Upd_Employee, sp_AddUpdEmployee_Others, sp_AllEmployee*, ...).
CREATE TABLE Employee (
  EID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  EmpID VARCHAR(200) NULL,
  ECode VARCHAR(200) NULL,
  Initial VARCHAR(50) NULL,
  FName VARCHAR(500) NULL,
  LName VARCHAR(200) NULL,
  Desig VARCHAR(200) NULL,
  Address VARCHAR(200) NULL,
  Gender INT NULL,
  MaritalStatus INT NULL,
  Phone VARCHAR(100) NULL,
  DOB DATETIME NULL,
  Nationality VARCHAR(500) NULL,
  Email VARCHAR(500) NULL,
  Qualif VARCHAR(50) NULL,
  ContactPerson TEXT NULL,
  WorkStation INT NULL,
  UploadRight INT NOT NULL DEFAULT 0,
  DelStatus TINYINT NOT NULL DEFAULT 0,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedDate DATETIME NULL,
  UpdatedUID INT NULL,
  KEY IX_employee_empid (EmpID),
  KEY IX_employee_ecode (ECode),
  KEY IX_employee_initial (Initial)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Clients = hospitals (CreateClient: sp_Insert_Client_User_Login, sp_CLIENT_UPDATE, sp_Select_client,
-- sp_all_client2, sp_status_update, sp_Restore_Clients; Generic: sp_Select_Author_Company).
CREATE TABLE Client (
  CID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Company VARCHAR(200) NOT NULL,
  AccountID VARCHAR(100) NULL,
  AbbreviationID VARCHAR(100) NULL,
  WdCompany VARCHAR(200) NULL,
  WdAuthor VARCHAR(200) NULL,
  Address VARCHAR(200) NULL,
  ContactPerson VARCHAR(200) NULL,
  DesigCP VARCHAR(200) NULL,
  Phone VARCHAR(200) NULL,
  Fax VARCHAR(200) NULL,
  Email VARCHAR(200) NULL,
  LCMode INT NULL,
  FileFormat INT NULL,
  VPath VARCHAR(200) NULL,
  UPath VARCHAR(200) NULL,
  DelStatus TINYINT NOT NULL DEFAULT 0,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedDate DATETIME NULL,
  UpdatedUID INT NULL,
  UNIQUE KEY UQ_client_company (Company)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Client users = departments of a hospital, each with one Login (RefTable 'ClientUser')
-- (sp_adding_departments, sp_update_clientuserX, sp_delete_clientuser, sp_all_Departments, ...).
CREATE TABLE ClientUser (
  CUID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  CID INT NOT NULL,
  ShortName VARCHAR(200) NOT NULL,
  Department VARCHAR(200) NOT NULL,
  DelStatus TINYINT NOT NULL DEFAULT 0,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedDate DATETIME NULL,
  UpdatedUID INT NULL,
  UNIQUE KEY UQ_clientuser_shortname (ShortName),
  UNIQUE KEY UN_clientuser_cid_department (CID, Department)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Doctors (dictators) of a department (sp_AddDoctors, sp_update_doctors, sp_select_doctor,
-- sp_all_doctors, sp_delete_doctor, sp_GetDoctor, SP_GetCUMID; the importers match jobs to them).
CREATE TABLE Doctor (
  CUMID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  CUID INT NOT NULL,
  FName VARCHAR(200) NULL,
  LName VARCHAR(200) NULL,
  MName VARCHAR(200) NULL,
  Desig VARCHAR(200) NULL,
  MPN VARCHAR(100) NULL,
  DelStatus TINYINT NOT NULL DEFAULT 0,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedDate DATETIME NULL,
  UpdatedUID INT NULL,
  KEY IX_doctor_cuid (CUID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Employee-department assignments (sp_assign_jobs, sp_update_EmployeeClients,
-- sp_delete_assigneddepartments, sp_list_clients_test, sp_dropdownbind_Listbox, ...).
CREATE TABLE EmpClient (
  ECID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  EID INT NOT NULL,
  CUID INT NOT NULL,
  DelStatus TINYINT NOT NULL DEFAULT 0,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedDate DATETIME NULL,
  UpdatedUID INT NULL,
  UNIQUE KEY UN_empclient_eid_cuid (EID, CUID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Account and abbreviation ids handed out for clients (sp_new_accountId, sp_new_abbreviationId).
CREATE TABLE AccountId (
  AID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AccountID VARCHAR(100) NOT NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY UQ_accountid (AccountID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE AbbreviationId (
  ABID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AbbreviationID VARCHAR(100) NOT NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY UQ_abbreviationid (AbbreviationID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Jobs (dictations): CreateJobs (sp_joblist_excel, sp_insertJoblistDr, sp_AssignJobs_Employee, the
-- job lists), ClassForJobs (status changes, uploads), SP_uploadfileinsert, sp_UpdateFiinalFileName.
-- JStatus is the stage; AssignedTo the Employee.EID it is allotted to or being worked by; the counts
-- are those of the latest submission (per-stage counts are in JobHistory).
CREATE TABLE JobList (
  JLID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  JobNo VARCHAR(300) NOT NULL,
  CID INT NOT NULL,
  CUID INT NOT NULL,
  CUMID INT NULL,
  Length FLOAT NULL,
  CreateTime DATETIME NULL,
  TAT DATETIME NULL,
  Record1 VARCHAR(100) NULL,
  Record2 VARCHAR(100) NULL,
  Record3 VARCHAR(100) NULL,
  JStatus INT NOT NULL DEFAULT 3,
  AssignedTo INT NULL,
  AssignedTime DATETIME NULL,
  FinalFileName VARCHAR(500) NULL,
  CharNoSpace INT NULL,
  CharWithSpace INT NULL,
  LineCount FLOAT NULL,
  WordCount INT NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedDate DATETIME NULL,
  UpdatedUID INT NULL,
  UNIQUE KEY UQ_joblist_jobno (JobNo),
  KEY IX_joblist_cuid (CUID),
  KEY IX_joblist_jstatus (JStatus),
  KEY IX_joblist_assignedto (AssignedTo)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- One row per stage worked on a job: who (LID) in which mode, when, and the counts sent on submit
-- (sp_Status_change_whilePickingJobs, sp_statusChangeWhileUploading, sp_direct_Uploading_byuser;
-- read by sp_Performancereport*, sp_TotalTimeAndLineCount, sp_performance).
CREATE TABLE JobHistory (
  JHID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  JLID INT NOT NULL,
  LID INT NOT NULL,
  UMode INT NULL,
  JStatus INT NULL,
  StartTime DATETIME NULL,
  EndTime DATETIME NULL,
  CharNoSpace INT NULL,
  CharWithSpace INT NULL,
  LineCount FLOAT NULL,
  WordCount INT NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_jobhistory_jlid (JLID),
  KEY IX_jobhistory_lid (LID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Patient details of a job, one row per job (sp_patientinfo_test, sp_update_patientInfo,
-- sp_PatientInfo_Selection, sp_SelFinalFileUploadFormat, sp_patient_demographic_report).
CREATE TABLE PatientInfo (
  PIID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  JLID INT NOT NULL,
  TID INT NULL,
  SubSet VARCHAR(100) NULL,
  PFName VARCHAR(100) NULL,
  PLName VARCHAR(100) NULL,
  PMName VARCHAR(100) NULL,
  AccNumber VARCHAR(100) NULL,
  SSN VARCHAR(100) NULL,
  RoomNo VARCHAR(100) NULL,
  AttnPhy VARCHAR(100) NULL,
  RefPhy VARCHAR(100) NULL,
  MRNumber VARCHAR(100) NULL,
  DOB DATETIME NULL,
  DOInjury DATETIME NULL,
  DOTranscription DATETIME NULL,
  DOVisit DATETIME NULL,
  DOAdmission DATETIME NULL,
  DODictation DATETIME NULL,
  DODischarge DATETIME NULL,
  DOOperation DATETIME NULL,
  MTInitial INT NULL,
  LID INT NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedDate DATETIME NULL,
  UNIQUE KEY UQ_patientinfo_jlid (JLID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Word templates of a department and their field flags (named as the parameters of
-- sp_Insert_Template_Fields1 / sp_Update_Template_Fields, the H* ones too).
-- Also sp_templateSelect, sp_updateTemplate, sp_SelectTemplate_forUpdation, sp_TemplateNameFrom_Template.
CREATE TABLE Template (
  TID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  CUID INT NOT NULL,
  TName VARCHAR(200) NOT NULL,
  TPath VARCHAR(200) NULL,
  WorkType VARCHAR(200) NULL,
  AttendingPhy INT NOT NULL DEFAULT 0,
  PatientAcNo INT NOT NULL DEFAULT 0,
  SubSet INT NOT NULL DEFAULT 0,
  DectPhy INT NOT NULL DEFAULT 0,
  DictatorIni INT NOT NULL DEFAULT 0,
  DOAdmision INT NOT NULL DEFAULT 0,
  DOB INT NOT NULL DEFAULT 0,
  DODictation INT NOT NULL DEFAULT 0,
  DODischarge INT NOT NULL DEFAULT 0,
  DOInjury INT NOT NULL DEFAULT 0,
  DOOperation INT NOT NULL DEFAULT 0,
  DOTransc INT NOT NULL DEFAULT 0,
  DOVisit INT NOT NULL DEFAULT 0,
  MRNo INT NOT NULL DEFAULT 0,
  MTIni INT NOT NULL DEFAULT 0,
  PMName INT NOT NULL DEFAULT 0,
  PFName INT NOT NULL DEFAULT 0,
  PLName INT NOT NULL DEFAULT 0,
  QAIni INT NOT NULL DEFAULT 0,
  RefPhy INT NOT NULL DEFAULT 0,
  RoomNo INT NOT NULL DEFAULT 0,
  SSN INT NOT NULL DEFAULT 0,
  SupIni INT NOT NULL DEFAULT 0,
  HPFName INT NOT NULL DEFAULT 0,
  HPLName INT NOT NULL DEFAULT 0,
  HPMName INT NOT NULL DEFAULT 0,
  HMRNo INT NOT NULL DEFAULT 0,
  HSSN INT NOT NULL DEFAULT 0,
  HRoomNo INT NOT NULL DEFAULT 0,
  HPatientAcNo INT NOT NULL DEFAULT 0,
  HDOAdmision INT NOT NULL DEFAULT 0,
  HDOB INT NOT NULL DEFAULT 0,
  HDODictation INT NOT NULL DEFAULT 0,
  HDODischarge INT NOT NULL DEFAULT 0,
  HDOInjury INT NOT NULL DEFAULT 0,
  HDOOperation INT NOT NULL DEFAULT 0,
  HDOTransc INT NOT NULL DEFAULT 0,
  HDOVisit INT NOT NULL DEFAULT 0,
  DelStatus TINYINT NOT NULL DEFAULT 0,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedDate DATETIME NULL,
  UpdatedUID INT NULL,
  KEY IX_template_cuid (CUID),
  KEY IX_template_tname (TName)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Reviewer's feedback on a job's stage (SP_Insertfeedback, SP_Feedbackverification, sp_Show_Feedback,
-- sp_Performancereport). JLID NOT NULL: feedback for an unknown job number fails.
CREATE TABLE Feedback (
  FBID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  JLID INT NOT NULL,
  LID INT NULL,
  UMode INT NULL,
  CriticalError FLOAT NULL,
  NonCriticalError FLOAT NULL,
  Blank FLOAT NULL,
  Omission FLOAT NULL,
  Percentage FLOAT NULL,
  Feedback VARCHAR(1000) NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_feedback_jlid (JLID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Files uploaded by or for a department (dictations, final documents): SP_uploadfileinsert,
-- sp_Fileupload_Admin, sp_Getfieldetails (download list), sp_UploadedHistory (history).
CREATE TABLE ClientUserUpload (
  CUUID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  CUID INT NOT NULL,
  CUMID INT NULL,
  JLID INT NULL,
  FileName VARCHAR(500) NOT NULL,
  DoctorName VARCHAR(500) NULL,
  Status VARCHAR(50) NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedDate DATETIME NULL,
  UpdatedUID INT NULL,
  KEY IX_clientuserupload_cuid (CUID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Scratch table of BusinessClass1's test calls (ts_insert @loginId, ts_selectTest).
CREATE TABLE Test (
  TestID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  LoginID INT NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
