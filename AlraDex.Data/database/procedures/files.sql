-- Dictation uploads, upload screens' lookups, feedback, download list, reports and history
-- (DataFileUpload, DataPerformenceReport, PerformenceReport, UploadDownloadHistory, Generic).

-- FileUpload.Getfilename: a department's dictation upload. JobNo brings the file name and takes back
-- the job number assigned: the name without extension, or that name + '_' + JLID when it is taken.
-- Creates the waiting job (doctor matched by name within the department) and its upload row,
-- whose FileName is the name the file is stored under (job number + extension).
DROP PROCEDURE IF EXISTS SP_uploadfileinsert;
DELIMITER //
CREATE PROCEDURE SP_uploadfileinsert(INOUT JobNo VARCHAR(500), IN JobNoWOExt VARCHAR(500), IN CUID INT,
  IN UpdatedUId INT, IN Doctorname VARCHAR(500))
BEGIN
  DECLARE taken INT DEFAULT (SELECT COUNT(*) FROM JobList j WHERE j.JobNo = JobNoWOExt);
  DECLARE doc INT DEFAULT (SELECT MIN(d.CUMID) FROM Doctor d WHERE d.CUID = CUID AND d.DelStatus = 0
    AND CONCAT_WS(' ', d.FName, NULLIF(d.MName, ''), d.LName) = Doctorname);
  DECLARE jl INT;
  DECLARE newno VARCHAR(500);
  INSERT INTO JobList (JobNo, CID, CUID, CUMID, JStatus, UpdatedUID)
    SELECT IF(taken > 0, CAST(UUID() AS CHAR), JobNoWOExt), cu.CID, cu.CUID, doc, 3, UpdatedUId
    FROM ClientUser cu WHERE cu.CUID = CUID AND cu.DelStatus = 0;
  IF ROW_COUNT() = 0 THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Department not found';
  END IF;
  SET jl = LAST_INSERT_ID();
  SET newno = IF(taken > 0, CONCAT(JobNoWOExt, '_', jl), JobNoWOExt);
  UPDATE JobList j SET j.JobNo = newno WHERE j.JLID = jl AND taken > 0;
  INSERT INTO ClientUserUpload (CUID, CUMID, JLID, FileName, DoctorName, Status, UpdatedDate, UpdatedUID)
    VALUES (CUID, doc, jl, CONCAT(newno, SUBSTRING(JobNo, CHAR_LENGTH(JobNoWOExt) + 1)), Doctorname,
            'Uploaded', NOW(), UpdatedUId);
  SET JobNo = newno;
END //
DELIMITER ;

-- FileUpload.GetFinalfilename: the administrator's upload for a chosen doctor (CUMID) of a department.
DROP PROCEDURE IF EXISTS sp_Fileupload_Admin;
DELIMITER //
CREATE PROCEDURE sp_Fileupload_Admin(INOUT JobNo VARCHAR(500), IN JobNoWOExt VARCHAR(500), IN CUID INT,
  IN UpdatedUId INT, IN CUMID INT)
BEGIN
  DECLARE dn VARCHAR(500) DEFAULT (SELECT CONCAT_WS(' ', d.FName, NULLIF(d.MName, ''), d.LName)
    FROM Doctor d WHERE d.CUMID = CUMID AND d.CUID = CUID);
  CALL SP_uploadfileinsert(JobNo, JobNoWOExt, CUID, UpdatedUId, dn);
END //
DELIMITER ;

-- WordDocumentdownload.loadFile: a department's uploads for one doctor (@strwhere = the doctor's
-- name as GetDoctor gives it; empty = all doctors), newest first.
DROP PROCEDURE IF EXISTS sp_Getfieldetails;
DELIMITER //
CREATE PROCEDURE sp_Getfieldetails(IN strwhere VARCHAR(500), IN CUID INT)
BEGIN
  SELECT u.CUUID, u.JLID, u.FileName, u.DoctorName, u.Status, u.CreatedDate, u.UpdatedDate
  FROM ClientUserUpload u
  WHERE u.CUID = CUID AND (COALESCE(strwhere, '') = '' OR u.DoctorName = strwhere)
  ORDER BY u.UpdatedDate DESC, u.CUUID DESC;
END //
DELIMITER ;

-- FileUpload.GetCUMID / _GetCUMID: the live doctors of a department.
DROP PROCEDURE IF EXISTS SP_GetCUMID;
DELIMITER //
CREATE PROCEDURE SP_GetCUMID(IN CUID INT)
BEGIN
  SELECT d.CUMID FROM Doctor d WHERE d.CUID = CUID AND d.DelStatus = 0 ORDER BY d.CUMID;
END //
DELIMITER ;

-- Upload screens: live hospitals, a hospital's live departments, one doctor with the name that
-- SP_uploadfileinsert's @Doctorname matches.
DROP PROCEDURE IF EXISTS sp_GetHospital;
DELIMITER //
CREATE PROCEDURE sp_GetHospital()
BEGIN
  SELECT c.CID, c.Company FROM Client c WHERE c.DelStatus = 0 ORDER BY c.Company;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_GetDepartment;
DELIMITER //
CREATE PROCEDURE sp_GetDepartment(IN CID INT)
BEGIN
  SELECT cu.CUID, cu.Department, cu.ShortName FROM ClientUser cu
  WHERE cu.CID = CID AND cu.DelStatus = 0 ORDER BY cu.Department;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_GetDoctor;
DELIMITER //
CREATE PROCEDURE sp_GetDoctor(IN CUMID INT)
BEGIN
  SELECT d.CUMID, CONCAT_WS(' ', d.FName, NULLIF(d.MName, ''), d.LName) AS DoctorName,
         d.FName, d.MName, d.LName
  FROM Doctor d WHERE d.CUMID = CUMID AND d.DelStatus = 0;
END //
DELIMITER ;

-- FileUpload.Insertfeedback: a reviewer's (login @UpdatedUId in mode @usermode) feedback on a job.
-- An unknown job number leaves JLID NULL and the insert fails (the caller gets "False").
DROP PROCEDURE IF EXISTS SP_Insertfeedback;
DELIMITER //
CREATE PROCEDURE SP_Insertfeedback(IN criticalerror DOUBLE, IN ncriticalerror DOUBLE, IN blank DOUBLE,
  IN omissiom DOUBLE, IN percentage DOUBLE, IN feedback VARCHAR(1000), IN Jobno VARCHAR(50),
  IN UpdatedUId INT, IN usermode VARCHAR(50))
BEGIN
  INSERT INTO Feedback (JLID, LID, UMode, CriticalError, NonCriticalError, Blank, Omission, Percentage, Feedback)
  VALUES ((SELECT j.JLID FROM JobList j WHERE j.JobNo = Jobno),
          UpdatedUId, (SELECT m.UMID FROM UserMode m WHERE m.ModeName = usermode),
          criticalerror, ncriticalerror, blank, omissiom, percentage, feedback);
END //
DELIMITER ;

-- FileUpload.Feedbackcheck: @Jobno comes back 'True' when this reviewer already gave feedback on
-- the job in this mode, else 'False'.
DROP PROCEDURE IF EXISTS SP_Feedbackverification;
DELIMITER //
CREATE PROCEDURE SP_Feedbackverification(INOUT Jobno VARCHAR(50), IN UpdatedUId INT, IN usermode VARCHAR(50))
BEGIN
  SET Jobno = IF(EXISTS(SELECT 1 FROM Feedback f JOIN JobList j ON j.JLID = f.JLID
                        JOIN UserMode m ON m.UMID = f.UMode
                        WHERE j.JobNo = Jobno AND f.LID = UpdatedUId AND m.ModeName = usermode),
                 'True', 'False');
END //
DELIMITER ;

-- PerformenceReport.GetReport / GetReportReader: one row per finished stage (JobHistory) with the
-- feedback the next reviewer gave on that job. Filters, each off when empty or 'All': @process =
-- mode name, @user = login id or user id, @client = hospital name or CID, @bysearch = part of the
-- job number; @Mark = 1 limits the stage's start to @dtFrom..@dtTo (whole days).
-- LPD = lines per minute of dictation (JobList.Length).
DROP PROCEDURE IF EXISTS sp_Performancereport;
DELIMITER //
CREATE PROCEDURE sp_Performancereport(IN process VARCHAR(50), IN user VARCHAR(50), IN client VARCHAR(50),
  IN bysearch VARCHAR(50), IN dtFrom DATETIME, IN dtTo DATETIME, IN Mark INT)
BEGIN
  SELECT l.UserID, CONCAT_WS(' ', e.FName, e.LName) AS Name, m.ModeName AS Usermode, j.JobNo,
         j.FinalFileName, cu.Department, h.LineCount, ROUND(h.LineCount / NULLIF(j.Length, 0), 2) AS LPD,
         f.Percentage AS Accuracy, f.CriticalError, f.NonCriticalError AS NonCriticalErr,
         f.Blank AS BlankErr, f.Omission AS OmissionErr, h.StartTime, h.EndTime,
         TIME_FORMAT(TIMEDIFF(h.EndTime, h.StartTime), '%H:%i:%s') AS Timetaken, f.Feedback,
         CONCAT_WS(' ', d.FName, NULLIF(d.MName, ''), d.LName) AS Dictator
  FROM JobHistory h
  JOIN JobList j ON j.JLID = h.JLID
  JOIN Login l ON l.LID = h.LID
  JOIN Client c ON c.CID = j.CID
  LEFT JOIN Employee e ON l.RefTable = 'Employee' AND e.EID = l.RefID
  LEFT JOIN UserMode m ON m.UMID = h.UMode
  LEFT JOIN ClientUser cu ON cu.CUID = j.CUID
  LEFT JOIN Doctor d ON d.CUMID = j.CUMID
  LEFT JOIN Feedback f ON f.FBID = (SELECT f2.FBID FROM Feedback f2 WHERE f2.JLID = h.JLID
                                    AND f2.UMode > h.UMode ORDER BY f2.UMode, f2.FBID DESC LIMIT 1)
  WHERE h.EndTime IS NOT NULL
    AND (COALESCE(process, '') IN ('', 'All') OR m.ModeName = process)
    AND (COALESCE(user, '') IN ('', 'All') OR l.UserID = user OR CAST(l.LID AS CHAR) = user)
    AND (COALESCE(client, '') IN ('', 'All') OR c.Company = client OR CAST(c.CID AS CHAR) = client)
    AND (COALESCE(bysearch, '') = '' OR j.JobNo LIKE CONCAT('%', bysearch, '%'))
    AND (COALESCE(Mark, 0) <> 1 OR DATE(h.StartTime) BETWEEN DATE(dtFrom) AND DATE(dtTo))
  ORDER BY h.StartTime, h.JHID;
END //
DELIMITER ;

-- The line total of the rows sp_Performancereport gives for the same filters.
DROP PROCEDURE IF EXISTS sp_Performancereport_Linecount;
DELIMITER //
CREATE PROCEDURE sp_Performancereport_Linecount(IN process VARCHAR(50), IN user VARCHAR(50),
  IN client VARCHAR(50), IN bysearch VARCHAR(50), IN dtFrom DATETIME, IN dtTo DATETIME, IN Mark INT)
BEGIN
  SELECT COALESCE(SUM(h.LineCount), 0) AS TotalLineCount
  FROM JobHistory h
  JOIN JobList j ON j.JLID = h.JLID
  JOIN Login l ON l.LID = h.LID
  JOIN Client c ON c.CID = j.CID
  LEFT JOIN UserMode m ON m.UMID = h.UMode
  WHERE h.EndTime IS NOT NULL
    AND (COALESCE(process, '') IN ('', 'All') OR m.ModeName = process)
    AND (COALESCE(user, '') IN ('', 'All') OR l.UserID = user OR CAST(l.LID AS CHAR) = user)
    AND (COALESCE(client, '') IN ('', 'All') OR c.Company = client OR CAST(c.CID AS CHAR) = client)
    AND (COALESCE(bysearch, '') = '' OR j.JobNo LIKE CONCAT('%', bysearch, '%'))
    AND (COALESCE(Mark, 0) <> 1 OR DATE(h.StartTime) BETWEEN DATE(dtFrom) AND DATE(dtTo));
END //
DELIMITER ;

-- PerformenceReport.BindGridView (dates as DATETIME) and GridViewExport (dates as en-US text,
-- "M/D/YYYY h:mm:ss AM"): the patient details of a hospital's jobs. Empty text filters are off
-- (job number and names match from their start); a date on or before 1/1/1900 leaves that end open.
DROP PROCEDURE IF EXISTS sp_patient_demographic_report;
DELIMITER //
CREATE PROCEDURE sp_patient_demographic_report(IN hospital VARCHAR(200), IN jobno VARCHAR(200),
  IN firstname VARCHAR(200), IN lastname VARCHAR(200), IN dtFrom VARCHAR(100), IN dtTo VARCHAR(100))
BEGIN
  DECLARE df DATE DEFAULT IF(dtFrom LIKE '%/%', STR_TO_DATE(SUBSTRING_INDEX(dtFrom, ' ', 1), '%c/%e/%Y'), DATE(dtFrom));
  DECLARE dt DATE DEFAULT IF(dtTo LIKE '%/%', STR_TO_DATE(SUBSTRING_INDEX(dtTo, ' ', 1), '%c/%e/%Y'), DATE(dtTo));
  SELECT j.JobNo, c.Company AS Hospital, cu.Department,
         CONCAT_WS(' ', d.FName, NULLIF(d.MName, ''), d.LName) AS Dictator,
         p.PFName, p.PMName, p.PLName, p.DOB, p.SSN, p.MRNumber, p.AccNumber, p.RoomNo, p.AttnPhy,
         p.RefPhy, p.DOAdmission, p.DODictation, p.DODischarge
  FROM PatientInfo p
  JOIN JobList j ON j.JLID = p.JLID
  JOIN Client c ON c.CID = j.CID
  LEFT JOIN ClientUser cu ON cu.CUID = j.CUID
  LEFT JOIN Doctor d ON d.CUMID = j.CUMID
  WHERE (COALESCE(hospital, '') = '' OR c.Company = hospital)
    AND (COALESCE(jobno, '') = '' OR j.JobNo LIKE CONCAT(jobno, '%'))
    AND (COALESCE(firstname, '') = '' OR p.PFName LIKE CONCAT(firstname, '%'))
    AND (COALESCE(lastname, '') = '' OR p.PLName LIKE CONCAT(lastname, '%'))
    AND (df IS NULL OR df <= '1900-01-01' OR DATE(p.DODictation) >= df)
    AND (dt IS NULL OR dt <= '1900-01-01' OR DATE(p.DODictation) <= dt)
  ORDER BY p.DODictation, j.JobNo;
END //
DELIMITER ;

-- UploadDownloadHistory: every upload, newest first.
DROP PROCEDURE IF EXISTS sp_UploadedHistory;
DELIMITER //
CREATE PROCEDURE sp_UploadedHistory()
BEGIN
  SELECT u.CUUID, u.JLID, u.FileName, u.Status, u.CreatedDate, u.UpdatedDate, u.UpdatedUID AS UpdatedUId
  FROM ClientUserUpload u ORDER BY u.CreatedDate DESC, u.CUUID DESC;
END //
DELIMITER ;

-- Generic.GetAuthorAndCompany: the Word author and company of a hospital.
DROP PROCEDURE IF EXISTS sp_Select_Author_Company;
DELIMITER //
CREATE PROCEDURE sp_Select_Author_Company(IN hospital VARCHAR(100))
BEGIN
  SELECT c.WdAuthor, c.WdCompany FROM Client c WHERE c.Company = hospital;
END //
DELIMITER ;
