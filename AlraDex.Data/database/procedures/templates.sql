-- Templates, patient details, status records and final file names (ClassForJobs, BusinessUtility,
-- BusinessClass1, the template calls of CreateJobs, Generic.UpdateFinalFileName).

-- CreateJobs.insertTemplate, rtncode other than 1: a new template of department cuid.
DROP PROCEDURE IF EXISTS sp_Insert_Template_Fields1;
DELIMITER //
CREATE PROCEDURE sp_Insert_Template_Fields1(IN cuid INT, IN tname VARCHAR(200), IN tpath VARCHAR(200), IN lid INT,
  IN attendingphy INT, IN patientacno INT, IN subset INT, IN dectphy INT, IN dictatorini INT, IN doadmision INT,
  IN dob INT, IN dodictation INT, IN dodischarge INT, IN doinjury INT, IN dooperation INT, IN dotransc INT,
  IN dovisit INT, IN mrno INT, IN mtini INT, IN pmname INT, IN pfname INT, IN plname INT, IN qaini INT,
  IN refphy INT, IN roomno INT, IN ssn INT, IN supini INT, IN worktype VARCHAR(200), IN hpfname INT,
  IN hplname INT, IN hpmname INT, IN hmrno INT, IN hssn INT, IN hroomno INT, IN hpatientacno INT,
  IN hdoadmision INT, IN hdob INT, IN hdodictation INT, IN hdodischarge INT, IN hdoinjury INT,
  IN hdooperation INT, IN hdotransc INT, IN hdovisit INT)
BEGIN
  INSERT INTO Template (CUID, TName, TPath, UpdatedUID, AttendingPhy, PatientAcNo, SubSet, DectPhy, DictatorIni,
    DOAdmision, DOB, DODictation, DODischarge, DOInjury, DOOperation, DOTransc, DOVisit, MRNo, MTIni, PMName,
    PFName, PLName, QAIni, RefPhy, RoomNo, SSN, SupIni, WorkType, HPFName, HPLName, HPMName, HMRNo, HSSN,
    HRoomNo, HPatientAcNo, HDOAdmision, HDOB, HDODictation, HDODischarge, HDOInjury, HDOOperation, HDOTransc,
    HDOVisit)
  VALUES (cuid, tname, tpath, lid, attendingphy, patientacno, subset, dectphy, dictatorini,
    doadmision, dob, dodictation, dodischarge, doinjury, dooperation, dotransc, dovisit, mrno, mtini, pmname,
    pfname, plname, qaini, refphy, roomno, ssn, supini, worktype, hpfname, hplname, hpmname, hmrno, hssn,
    hroomno, hpatientacno, hdoadmision, hdob, hdodictation, hdodischarge, hdoinjury, hdooperation, hdotransc,
    hdovisit);
END //
DELIMITER ;

-- CreateJobs.insertTemplate, rtncode 1: template tid gets every value sent.
DROP PROCEDURE IF EXISTS sp_Update_Template_Fields;
DELIMITER //
CREATE PROCEDURE sp_Update_Template_Fields(IN tid INT, IN cuid INT, IN tname VARCHAR(200), IN tpath VARCHAR(200),
  IN lid INT, IN attendingphy INT, IN patientacno INT, IN subset INT, IN dectphy INT, IN dictatorini INT,
  IN doadmision INT, IN dob INT, IN dodictation INT, IN dodischarge INT, IN doinjury INT, IN dooperation INT,
  IN dotransc INT, IN dovisit INT, IN mrno INT, IN mtini INT, IN pmname INT, IN pfname INT, IN plname INT,
  IN qaini INT, IN refphy INT, IN roomno INT, IN ssn INT, IN supini INT, IN worktype VARCHAR(200),
  IN hpfname INT, IN hplname INT, IN hpmname INT, IN hmrno INT, IN hssn INT, IN hroomno INT,
  IN hpatientacno INT, IN hdoadmision INT, IN hdob INT, IN hdodictation INT, IN hdodischarge INT,
  IN hdoinjury INT, IN hdooperation INT, IN hdotransc INT, IN hdovisit INT)
BEGIN
  UPDATE Template t SET t.CUID = cuid, t.TName = tname, t.TPath = tpath, t.AttendingPhy = attendingphy,
    t.PatientAcNo = patientacno, t.SubSet = subset, t.DectPhy = dectphy, t.DictatorIni = dictatorini,
    t.DOAdmision = doadmision, t.DOB = dob, t.DODictation = dodictation, t.DODischarge = dodischarge,
    t.DOInjury = doinjury, t.DOOperation = dooperation, t.DOTransc = dotransc, t.DOVisit = dovisit,
    t.MRNo = mrno, t.MTIni = mtini, t.PMName = pmname, t.PFName = pfname, t.PLName = plname, t.QAIni = qaini,
    t.RefPhy = refphy, t.RoomNo = roomno, t.SSN = ssn, t.SupIni = supini, t.WorkType = worktype,
    t.HPFName = hpfname, t.HPLName = hplname, t.HPMName = hpmname, t.HMRNo = hmrno, t.HSSN = hssn,
    t.HRoomNo = hroomno, t.HPatientAcNo = hpatientacno, t.HDOAdmision = hdoadmision, t.HDOB = hdob,
    t.HDODictation = hdodictation, t.HDODischarge = hdodischarge, t.HDOInjury = hdoinjury,
    t.HDOOperation = hdooperation, t.HDOTransc = hdotransc, t.HDOVisit = hdovisit,
    t.UpdatedDate = NOW(), t.UpdatedUID = lid
  WHERE t.TID = tid;
END //
DELIMITER ;

-- CreateJobs.BindMTTemplate, rtncode 1: the live templates of department cuid, to pick one to update.
DROP PROCEDURE IF EXISTS sp_updateTemplate;
DELIMITER //
CREATE PROCEDURE sp_updateTemplate(IN cuid INT)
BEGIN
  SELECT t.TID, t.CUID, t.TName, t.TPath, t.WorkType FROM Template t
  WHERE t.CUID = cuid AND t.DelStatus = 0 ORDER BY t.TName;
END //
DELIMITER ;

-- CreateJobs.BindMTTemplate, rtncode 2: template tid with all its field flags.
DROP PROCEDURE IF EXISTS sp_SelectTemplate_forUpdation;
DELIMITER //
CREATE PROCEDURE sp_SelectTemplate_forUpdation(IN tid INT)
BEGIN
  SELECT t.* FROM Template t WHERE t.TID = tid;
END //
DELIMITER ;

-- ClassForJobs.TemplateSelect: the live template(s) named tempnam, with their field flags.
DROP PROCEDURE IF EXISTS sp_templateSelect;
DELIMITER //
CREATE PROCEDURE sp_templateSelect(IN tempnam VARCHAR(100))
BEGIN
  SELECT t.* FROM Template t WHERE t.TName = tempnam AND t.DelStatus = 0;
END //
DELIMITER ;

-- CreateJobs.BindTemplate, condition 1: templates of the departments the employee of login lid works for.
DROP PROCEDURE IF EXISTS sp_TemplateNameFrom_Template;
DELIMITER //
CREATE PROCEDURE sp_TemplateNameFrom_Template(IN lid INT, IN umode VARCHAR(100))
BEGIN
  SELECT t.TID, t.TName, t.TPath, t.CUID FROM Template t
  JOIN EmpClient ec ON ec.CUID = t.CUID AND ec.DelStatus = 0
  JOIN Login l ON l.RefTable = 'Employee' AND l.RefID = ec.EID
  WHERE l.LID = lid AND t.DelStatus = 0 ORDER BY t.TName;
END //
DELIMITER ;

-- CreateJobs.BindTemplate, condition 0: the pool of login lid in mode usermode: jobs of its employee's
-- departments waiting for that mode (MT: waiting, or assigned to this employee; QA: 6; Sup: 8).
DROP PROCEDURE IF EXISTS sp_JobsFrom_Pool;
DELIMITER //
CREATE PROCEDURE sp_JobsFrom_Pool(IN lid INT, IN usermode VARCHAR(100))
BEGIN
  SELECT j.JLID, j.JobNo, c.Company, cu.Department, CONCAT_WS(' ', d.FName, NULLIF(d.MName, ''), d.LName) AS Dictator,
         j.Length, j.CreateTime, j.JStatus, s.StatusName, j.AssignedTo
  FROM Login l
  JOIN UserMode m ON m.ModeName = usermode
  JOIN EmpClient ec ON ec.EID = l.RefID AND ec.DelStatus = 0
  JOIN JobList j ON j.CUID = ec.CUID
  JOIN ClientUser cu ON cu.CUID = j.CUID
  JOIN Client c ON c.CID = j.CID
  LEFT JOIN Doctor d ON d.CUMID = j.CUMID
  LEFT JOIN JobStatus s ON s.JSID = j.JStatus
  WHERE l.LID = lid AND l.RefTable = 'Employee'
    AND ((m.UMID = 2 AND (j.JStatus = 3 OR (j.JStatus = 4 AND j.AssignedTo = l.RefID)))
      OR (m.UMID = 3 AND j.JStatus = 6) OR (m.UMID = 4 AND j.JStatus = 8))
  ORDER BY j.CreateTime, j.JLID;
END //
DELIMITER ;

-- CreateJobs.BindTemplate, condition 2: the same pool.
DROP PROCEDURE IF EXISTS sp_pool_jobs_test;
DELIMITER //
CREATE PROCEDURE sp_pool_jobs_test(IN lid INT, IN usermode VARCHAR(100))
BEGIN
  CALL sp_JobsFrom_Pool(lid, usermode);
END //
DELIMITER ;

-- ClassForJobs.insertPatientInfo, Reinserting: the job's patient details replace any it had.
DROP PROCEDURE IF EXISTS sp_patientinfo_test;
DELIMITER //
CREATE PROCEDURE sp_patientinfo_test(IN dob DATETIME, IN doinj DATETIME, IN dot DATETIME, IN visit DATETIME,
  IN admission DATETIME, IN dictation DATETIME, IN discharge DATETIME, IN operation DATETIME,
  IN jobno VARCHAR(100), IN subset VARCHAR(100), IN pfnam VARCHAR(100), IN plnam VARCHAR(100),
  IN pmnam VARCHAR(100), IN accnumber VARCHAR(100), IN ssn VARCHAR(100), IN roomno VARCHAR(100),
  IN attnphy VARCHAR(100), IN refphy VARCHAR(100), IN mrNumber VARCHAR(100), IN mtInitial INT, IN tid INT,
  IN lid INT)
BEGIN
  DELETE p FROM PatientInfo p JOIN JobList j ON j.JLID = p.JLID WHERE j.JobNo = jobno;
  INSERT INTO PatientInfo (JLID, TID, SubSet, PFName, PLName, PMName, AccNumber, SSN, RoomNo, AttnPhy, RefPhy,
    MRNumber, DOB, DOInjury, DOTranscription, DOVisit, DOAdmission, DODictation, DODischarge, DOOperation,
    MTInitial, LID)
  SELECT j.JLID, tid, subset, pfnam, plnam, pmnam, accnumber, ssn, roomno, attnphy, refphy, mrNumber, dob, doinj,
    dot, visit, admission, dictation, discharge, operation, mtInitial, lid
  FROM JobList j WHERE j.JobNo = jobno;
END //
DELIMITER ;

-- ClassForJobs.insertPatientInfo, UpdatingworkTimeJobs: the job's patient details are updated.
DROP PROCEDURE IF EXISTS sp_update_patientInfo;
DELIMITER //
CREATE PROCEDURE sp_update_patientInfo(IN dob DATETIME, IN doinj DATETIME, IN dot DATETIME, IN visit DATETIME,
  IN admission DATETIME, IN dictation DATETIME, IN discharge DATETIME, IN operation DATETIME,
  IN jobno VARCHAR(100), IN subset VARCHAR(100), IN pfnam VARCHAR(100), IN plnam VARCHAR(100),
  IN pmnam VARCHAR(100), IN accnumber VARCHAR(100), IN ssn VARCHAR(100), IN roomno VARCHAR(100),
  IN attnphy VARCHAR(100), IN refphy VARCHAR(100), IN mrNumber VARCHAR(100), IN mtInitial INT, IN tid INT,
  IN lid INT)
BEGIN
  UPDATE PatientInfo p JOIN JobList j ON j.JLID = p.JLID
  SET p.TID = tid, p.SubSet = subset, p.PFName = pfnam, p.PLName = plnam, p.PMName = pmnam,
    p.AccNumber = accnumber, p.SSN = ssn, p.RoomNo = roomno, p.AttnPhy = attnphy, p.RefPhy = refphy,
    p.MRNumber = mrNumber, p.DOB = dob, p.DOInjury = doinj, p.DOTranscription = dot, p.DOVisit = visit,
    p.DOAdmission = admission, p.DODictation = dictation, p.DODischarge = discharge, p.DOOperation = operation,
    p.MTInitial = mtInitial, p.LID = lid, p.UpdatedDate = NOW()
  WHERE j.JobNo = jobno;
END //
DELIMITER ;

-- ClassForJobs.PatientInfoSelect: the patient details of job jobno with its template.
DROP PROCEDURE IF EXISTS sp_PatientInfo_Selection;
DELIMITER //
CREATE PROCEDURE sp_PatientInfo_Selection(IN jobno VARCHAR(100), IN lid INT)
BEGIN
  SELECT j.JLID, j.JobNo, p.TID, t.TName, p.SubSet, p.PFName, p.PLName, p.PMName, p.AccNumber, p.SSN, p.RoomNo,
    p.AttnPhy, p.RefPhy, p.MRNumber, p.DOB, p.DOInjury, p.DOTranscription, p.DOVisit, p.DOAdmission,
    p.DODictation, p.DODischarge, p.DOOperation, p.MTInitial
  FROM JobList j JOIN PatientInfo p ON p.JLID = j.JLID LEFT JOIN Template t ON t.TID = p.TID
  WHERE j.JobNo = jobno;
END //
DELIMITER ;

-- BusinessUtility.finalFileName: MPN_DOV_DOD_LName_MName_FName_WorkType of job jobNo. DOD is the date
-- of dictation; dates as MM/DD/YYYY text (month/day/year, zero-padded: 20240305 in the name).
DROP PROCEDURE IF EXISTS sp_SelFinalFileUploadFormat;
DELIMITER //
CREATE PROCEDURE sp_SelFinalFileUploadFormat(IN jobNo VARCHAR(50))
BEGIN
  SELECT d.MPN, DATE_FORMAT(p.DOVisit, '%m/%d/%Y') AS DOV, DATE_FORMAT(p.DODictation, '%m/%d/%Y') AS DOD,
    p.PLName AS LName, p.PMName AS MName, p.PFName AS FName, t.WorkType
  FROM JobList j LEFT JOIN Doctor d ON d.CUMID = j.CUMID LEFT JOIN PatientInfo p ON p.JLID = j.JLID
  LEFT JOIN Template t ON t.TID = p.TID
  WHERE j.JobNo = jobNo;
END //
DELIMITER ;

-- Generic.UpdateFinalFileName: the saved final document's path.
DROP PROCEDURE IF EXISTS sp_UpdateFiinalFileName;
DELIMITER //
CREATE PROCEDURE sp_UpdateFiinalFileName(IN jobno VARCHAR(300), IN filename VARCHAR(500))
BEGIN
  UPDATE JobList j SET j.FinalFileName = filename, j.UpdatedDate = NOW() WHERE j.JobNo = jobno;
END //
DELIMITER ;

-- ClassForJobs.ChangeStatus, JobpickingStatus: login uid picks job jobno in its mode (MT 3/4 -> 5,
-- QA 6 -> 7, Sup 8 -> 9); the job is its employee's and a JobHistory row starts. Otherwise nothing.
DROP PROCEDURE IF EXISTS sp_Status_change_whilePickingJobs;
DELIMITER //
CREATE PROCEDURE sp_Status_change_whilePickingJobs(IN jobno VARCHAR(100), IN uid INT)
BEGIN
  DECLARE v_jlid, v_mode, v_eid, v_new INT;
  SELECT j.JLID, l.UMode, l.RefID, CASE WHEN l.UMode = 2 AND j.JStatus IN (3, 4) THEN 5
      WHEN l.UMode = 3 AND j.JStatus = 6 THEN 7 WHEN l.UMode = 4 AND j.JStatus = 8 THEN 9 END
    INTO v_jlid, v_mode, v_eid, v_new
  FROM JobList j JOIN Login l ON l.LID = uid AND l.RefTable = 'Employee' WHERE j.JobNo = jobno;
  IF v_new IS NOT NULL THEN
    UPDATE JobList j SET j.JStatus = v_new, j.AssignedTo = v_eid, j.UpdatedDate = NOW(), j.UpdatedUID = uid
    WHERE j.JLID = v_jlid;
    INSERT INTO JobHistory (JLID, LID, UMode, JStatus, StartTime) VALUES (v_jlid, uid, v_mode, v_new, NOW());
  END IF;
END //
DELIMITER ;

-- ClassForJobs.StatusChangeWhileUploading: login lid submits job jobno (5 -> 6, 7 -> 8, 9 -> 2); its
-- open JobHistory row ends with the counts, and the job keeps them as its latest.
DROP PROCEDURE IF EXISTS sp_statusChangeWhileUploading;
DELIMITER //
CREATE PROCEDURE sp_statusChangeWhileUploading(IN jobno VARCHAR(100), IN lid INT, IN charnospacecount INT,
  IN CharWithSpace INT, IN lineCount DOUBLE, IN WordCount INT)
BEGIN
  UPDATE JobHistory h JOIN JobList j ON j.JLID = h.JLID
  SET h.EndTime = NOW(), h.CharNoSpace = charnospacecount, h.CharWithSpace = CharWithSpace,
    h.LineCount = lineCount, h.WordCount = WordCount
  WHERE j.JobNo = jobno AND h.LID = lid AND h.EndTime IS NULL;
  UPDATE JobList j SET j.JStatus = CASE j.JStatus WHEN 5 THEN 6 WHEN 7 THEN 8 ELSE 2 END,
    j.CharNoSpace = charnospacecount, j.CharWithSpace = CharWithSpace, j.LineCount = lineCount,
    j.WordCount = WordCount, j.UpdatedDate = NOW(), j.UpdatedUID = lid
  WHERE j.JobNo = jobno AND j.JStatus IN (5, 7, 9);
END //
DELIMITER ;

-- ClassForJobs.UploadingByAll: login lid in mode umode uploads job jobno directly: as above, but the
-- job is completed (2); without an open JobHistory row one is written.
DROP PROCEDURE IF EXISTS sp_direct_Uploading_byuser;
DELIMITER //
CREATE PROCEDURE sp_direct_Uploading_byuser(IN jobno VARCHAR(100), IN lid INT, IN umode VARCHAR(100),
  IN charnospacecount INT, IN CharWithSpace INT, IN lineCount DOUBLE, IN WordCount INT)
BEGIN
  UPDATE JobHistory h JOIN JobList j ON j.JLID = h.JLID
  SET h.EndTime = NOW(), h.CharNoSpace = charnospacecount, h.CharWithSpace = CharWithSpace,
    h.LineCount = lineCount, h.WordCount = WordCount
  WHERE j.JobNo = jobno AND h.LID = lid AND h.EndTime IS NULL;
  IF ROW_COUNT() = 0 THEN
    INSERT INTO JobHistory (JLID, LID, UMode, JStatus, StartTime, EndTime, CharNoSpace, CharWithSpace, LineCount,
      WordCount)
    SELECT j.JLID, lid, m.UMID, 2, NOW(), NOW(), charnospacecount, CharWithSpace, lineCount, WordCount
    FROM JobList j LEFT JOIN UserMode m ON m.ModeName = umode WHERE j.JobNo = jobno;
  END IF;
  UPDATE JobList j SET j.JStatus = 2, j.CharNoSpace = charnospacecount, j.CharWithSpace = CharWithSpace,
    j.LineCount = lineCount, j.WordCount = WordCount, j.UpdatedDate = NOW(), j.UpdatedUID = lid
  WHERE j.JobNo = jobno;
END //
DELIMITER ;

-- ClassForJobs.ChangeUserModeWhenSignouts: on sign-out login lid goes back to the mode named Utype.
DROP PROCEDURE IF EXISTS sp_signout_usermodechange;
DELIMITER //
CREATE PROCEDURE sp_signout_usermodechange(IN Utype VARCHAR(100), IN lid INT)
BEGIN
  UPDATE Login l JOIN UserMode m ON m.ModeName = Utype SET l.UMode = m.UMID, l.UpdatedDate = NOW()
  WHERE l.LID = lid;
END //
DELIMITER ;

-- CreateJobs.changeUserMode: login lid works in mode umode (a UserMode id) from now on.
DROP PROCEDURE IF EXISTS sp_change_usermode;
DELIMITER //
CREATE PROCEDURE sp_change_usermode(IN umode INT, IN lid INT)
BEGIN
  UPDATE Login l SET l.UMode = umode, l.UpdatedDate = NOW() WHERE l.LID = lid;
END //
DELIMITER ;

-- CreateJobs.ShowFeedback: the feedback given on job jobno in mode usermode, newest first.
DROP PROCEDURE IF EXISTS sp_Show_Feedback;
DELIMITER //
CREATE PROCEDURE sp_Show_Feedback(IN usermode VARCHAR(100), IN jobno VARCHAR(100))
BEGIN
  SELECT f.FBID, j.JobNo, m.ModeName AS UserMode, l.UserID, f.CriticalError, f.NonCriticalError, f.Blank,
    f.Omission, f.Percentage, f.Feedback, f.CreatedDate
  FROM Feedback f JOIN JobList j ON j.JLID = f.JLID JOIN UserMode m ON m.UMID = f.UMode
  LEFT JOIN Login l ON l.LID = f.LID
  WHERE j.JobNo = jobno AND m.ModeName = usermode ORDER BY f.CreatedDate DESC, f.FBID DESC;
END //
DELIMITER ;

-- BusinessClass1.toCallData: the rows of the Test table.
DROP PROCEDURE IF EXISTS ts_selectTest;
DELIMITER //
CREATE PROCEDURE ts_selectTest()
BEGIN
  SELECT t.TestID, t.LoginID, t.CreatedDate FROM Test t ORDER BY t.TestID;
END //
DELIMITER ;

-- BusinessClass1.toDeleteLogin: a Test row for login loginId.
DROP PROCEDURE IF EXISTS ts_insert;
DELIMITER //
CREATE PROCEDURE ts_insert(IN loginId INT)
BEGIN
  INSERT INTO Test (LoginID) VALUES (loginId);
END //
DELIMITER ;
