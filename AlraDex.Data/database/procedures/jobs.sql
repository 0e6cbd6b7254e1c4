-- Job procedures (CreateJobs, ClassForJobs.jobFlowJobs, the job-list exports of CreateClient).

-- CreateJobs.insertJobs (both importers): @Test 4 job number exists, 5 department (Department or
-- ShortName) not found under the client @cid or @company, 3 dictator not among its doctors, 1 inserted.
DROP PROCEDURE IF EXISTS sp_joblist_excel;
DELIMITER //
CREATE PROCEDURE sp_joblist_excel(OUT Test INT, IN cid INT, IN jobno VARCHAR(100), IN company VARCHAR(100),
  IN department VARCHAR(100), IN length DOUBLE, IN fname VARCHAR(100), IN lname VARCHAR(100),
  IN mname VARCHAR(100), IN createtime DATETIME, IN record1 VARCHAR(100), IN record2 VARCHAR(100),
  IN record3 VARCHAR(100), IN delstatus INT, IN updatedId INT)
BEGIN
  DECLARE vcid, vcuid, vcumid INT DEFAULT NULL;
  IF EXISTS (SELECT 1 FROM JobList j WHERE j.JobNo = jobno) THEN
    SET Test = 4;
  ELSE
    SELECT cu.CID, cu.CUID INTO vcid, vcuid FROM ClientUser cu JOIN Client c ON c.CID = cu.CID
    WHERE cu.DelStatus = 0 AND c.DelStatus = 0 AND (cu.CID = cid OR c.Company = company)
      AND (cu.Department = TRIM(department) OR cu.ShortName = TRIM(department))
    ORDER BY cu.CID = cid DESC LIMIT 1;
    IF vcuid IS NULL THEN
      SET Test = 5;
    ELSE
      SELECT d.CUMID INTO vcumid FROM Doctor d
      WHERE d.CUID = vcuid AND d.DelStatus = 0 AND COALESCE(d.FName, '') = COALESCE(fname, '')
        AND COALESCE(d.LName, '') = COALESCE(lname, '') AND COALESCE(d.MName, '') = COALESCE(mname, '')
      LIMIT 1;
      IF vcumid IS NULL THEN
        SET Test = 3;
      ELSE
        INSERT INTO JobList (JobNo, CID, CUID, CUMID, Length, CreateTime, Record1, Record2, Record3,
          JStatus, UpdatedUID)
        VALUES (jobno, vcid, vcuid, vcumid, length, createtime, record1, record2, record3,
          COALESCE(delstatus, 3), updatedId);
        SET Test = 1;
      END IF;
    END IF;
  END IF;
END //
DELIMITER ;

-- The job rows the job lists return: job, client, department, dictator, stage and assignee.
CREATE OR REPLACE VIEW vw_Jobs AS
SELECT j.JLID, j.JobNo, j.CID, c.Company, j.CUID, cu.ShortName, cu.Department, j.CUMID,
  CONCAT_WS(' ', d.FName, NULLIF(d.MName, ''), d.LName) AS Dictator, j.Length, j.CreateTime, j.TAT,
  j.JStatus, s.StatusName, j.AssignedTo, CONCAT_WS(' ', e.FName, e.LName) AS AssignedName, j.AssignedTime,
  j.FinalFileName, j.LineCount, j.CreatedDate
FROM JobList j JOIN Client c ON c.CID = j.CID JOIN ClientUser cu ON cu.CUID = j.CUID
LEFT JOIN Doctor d ON d.CUMID = j.CUMID LEFT JOIN JobStatus s ON s.JSID = j.JStatus
LEFT JOIN Employee e ON e.EID = j.AssignedTo;

-- Live employees with their login, type and current mode.
CREATE OR REPLACE VIEW vw_JobEmployees AS
SELECT e.EID, l.LID, l.UserID, e.Initial, CONCAT_WS(' ', e.FName, e.LName) AS Name, l.UType,
  ut.TypeName AS UserType, l.UMode, um.ModeName AS UserMode
FROM Employee e JOIN Login l ON l.RefTable = 'Employee' AND l.RefID = e.EID
LEFT JOIN UserType ut ON ut.UTID = l.UType LEFT JOIN UserMode um ON um.UMID = l.UMode
WHERE e.DelStatus = 0 AND l.DelStatus = 0;

DROP PROCEDURE IF EXISTS sp_AssignJobs_Employee;
DROP PROCEDURE IF EXISTS sp_changestatus;
DROP PROCEDURE IF EXISTS sp_Reset_jobStatus;
DROP PROCEDURE IF EXISTS sp_Update_deletedJobs;
DROP PROCEDURE IF EXISTS sp_invalidJobs_delete;
DROP PROCEDURE IF EXISTS Sp_Create_Duplicate_Jobs;
DROP PROCEDURE IF EXISTS sp_insertJoblistDr;
DELIMITER //
-- AssignJobs / AssignJobsEmployees: the job goes to employee @eid (a waiting job becomes Assigned).
CREATE PROCEDURE sp_AssignJobs_Employee(IN jlid INT, IN eid INT, IN uid INT)
BEGIN
  UPDATE JobList j SET j.AssignedTo = eid, j.AssignedTime = NOW(), j.JStatus = IF(j.JStatus = 3, 4, j.JStatus),
    j.UpdatedDate = NOW(), j.UpdatedUID = uid
  WHERE j.JLID = jlid AND j.JStatus NOT IN (1, 2);
END //
-- Unassignjobs (and ClassForJobs.ChangeStatus): the job is nobody's and waiting again.
CREATE PROCEDURE sp_changestatus(IN jlid INT, IN uid INT)
BEGIN
  UPDATE JobList j SET j.AssignedTo = NULL, j.AssignedTime = NULL, j.JStatus = IF(j.JStatus = 4, 3, j.JStatus),
    j.UpdatedDate = NOW(), j.UpdatedUID = uid
  WHERE j.JLID = jlid;
END //
-- KillJobs: back to the waiting status of its stage, nobody's; its unfinished stage is dropped.
CREATE PROCEDURE sp_Reset_jobStatus(IN jlid INT, IN lid INT)
BEGIN
  DELETE h FROM JobHistory h WHERE h.JLID = jlid AND h.EndTime IS NULL;
  UPDATE JobList j SET j.AssignedTo = NULL, j.AssignedTime = NULL,
    j.JStatus = CASE WHEN j.JStatus IN (4, 5) THEN 3 WHEN j.JStatus = 7 THEN 6 WHEN j.JStatus = 9 THEN 8 ELSE j.JStatus END,
    j.UpdatedDate = NOW(), j.UpdatedUID = lid
  WHERE j.JLID = jlid;
END //
-- deleteJobs rtncode 1: restores a deleted job (waiting, nobody's).
CREATE PROCEDURE sp_Update_deletedJobs(IN jlid INT, IN lid INT)
BEGIN
  UPDATE JobList j SET j.JStatus = 3, j.AssignedTo = NULL, j.AssignedTime = NULL, j.UpdatedDate = NOW(), j.UpdatedUID = lid
  WHERE j.JLID = jlid AND j.JStatus = 1;
END //
-- deleteJobs otherwise: deletes the job (JStatus 1).
CREATE PROCEDURE sp_invalidJobs_delete(IN jlid INT, IN lid INT)
BEGIN
  UPDATE JobList j SET j.JStatus = 1, j.UpdatedDate = NOW(), j.UpdatedUID = lid WHERE j.JLID = jlid;
END //
-- DuplicateJobs: @rowCount waiting copies of the job, numbered <JobNo>_1, _2, ...
CREATE PROCEDURE Sp_Create_Duplicate_Jobs(IN rowCount INT, IN jlid INT, IN lid INT)
BEGIN
  DECLARE n INT DEFAULT 1;
  DECLARE failed INT DEFAULT 0;
  DECLARE msg VARCHAR(2000);
  WHILE n <= rowCount DO
    -- A copy whose number exists already fails alone, as SQL Server's statement error does.
    IF EXISTS (SELECT 1 FROM JobList j JOIN JobList c ON c.JobNo = CONCAT(j.JobNo, '_', n) WHERE j.JLID = jlid) THEN
      SET failed = failed + 1;
    ELSE
      INSERT INTO JobList (JobNo, CID, CUID, CUMID, Length, CreateTime, TAT, Record1, Record2, Record3, JStatus, UpdatedUID)
      SELECT CONCAT(j.JobNo, '_', n), j.CID, j.CUID, j.CUMID, j.Length, j.CreateTime, j.TAT, j.Record1, j.Record2,
        j.Record3, 3, lid
      FROM JobList j WHERE j.JLID = jlid;
    END IF;
    SET n = n + 1;
  END WHILE;
  IF failed > 0 THEN
    SET msg = CONCAT(REPEAT('Violation of UNIQUE KEY constraint ''UQ_joblist_jobno''. Cannot insert duplicate key in object ''JobList''.\r\n', failed),
      REPEAT('The statement has been terminated.\r\n', failed - 1), 'The statement has been terminated.');
    SIGNAL SQLSTATE '23000' SET MYSQL_ERRNO = 1062, MESSAGE_TEXT = msg;
  END IF;
END //
-- insertDrUploadJobs: a waiting job of department @cuid dictated by doctor @diid.
CREATE PROCEDURE sp_insertJoblistDr(IN cuid INT, IN jobno VARCHAR(100), IN diid INT, IN updatedId INT)
BEGIN
  INSERT INTO JobList (JobNo, CID, CUID, CUMID, CreateTime, JStatus, UpdatedUID)
  SELECT jobno, cu.CID, cu.CUID, diid, NOW(), 3, updatedId FROM ClientUser cu WHERE cu.CUID = cuid;
END //
DELIMITER ;

-- Employees and departments (EmpClient).
DROP PROCEDURE IF EXISTS sp_assign_jobs;
DROP PROCEDURE IF EXISTS sp_update_EmployeeClients;
DROP PROCEDURE IF EXISTS sp_delete_assigneddepartments;
DELIMITER //
-- assignJobsAndEmployees: a new pair; an existing pair fails with SQL Server's text, which the
-- caller compares to fall back on sp_update_EmployeeClients.
CREATE PROCEDURE sp_assign_jobs(IN eid INT, IN cuid INT, IN updatedid INT)
BEGIN
  IF EXISTS (SELECT 1 FROM EmpClient ec WHERE ec.EID = eid AND ec.CUID = cuid) THEN
    SIGNAL SQLSTATE '23000' SET MYSQL_ERRNO = 1062, MESSAGE_TEXT = 'Violation of UNIQUE KEY constraint ''UN_empclient_eid_cuid''. Cannot insert duplicate key in object ''EmpClient''.\r\nThe statement has been terminated.';
  END IF;
  INSERT INTO EmpClient (EID, CUID, UpdatedUID) VALUES (eid, cuid, updatedid);
END //
CREATE PROCEDURE sp_update_EmployeeClients(IN eid INT, IN cuid INT, IN updatedid INT)
BEGIN
  UPDATE EmpClient ec SET ec.DelStatus = 0, ec.UpdatedDate = NOW(), ec.UpdatedUID = updatedid
  WHERE ec.EID = eid AND ec.CUID = cuid;
END //
-- updateassignJobs: @cid is the department (CUID).
CREATE PROCEDURE sp_delete_assigneddepartments(IN eid INT, IN cid INT)
BEGIN
  UPDATE EmpClient ec SET ec.DelStatus = 1, ec.UpdatedDate = NOW() WHERE ec.EID = eid AND ec.CUID = cid;
END //
DELIMITER ;

-- Job lists (BindGridViewX, BindGridView, searches, exports, ClassForJobs.jobFlowJobs).
-- Waiting = JStatus 3 or 4 (assigned, not yet picked); processing = 5, 7, 9; deleted = 1.
DROP PROCEDURE IF EXISTS sp_ListWaitingJobs;
DROP PROCEDURE IF EXISTS sp_ListWaitingJobs_Department;
DROP PROCEDURE IF EXISTS sp_ListWaitingJobs_Company;
DROP PROCEDURE IF EXISTS sp_ListWaitingJobsExport;
DROP PROCEDURE IF EXISTS sp_ListWaitingJobs_FinalMarch28;
DROP PROCEDURE IF EXISTS sp_JobNo_BySearch;
DROP PROCEDURE IF EXISTS sp_listJobsForDelete_Department;
DROP PROCEDURE IF EXISTS sp_dropdown_DeleteJob;
DROP PROCEDURE IF EXISTS sp_Delete_jobs;
DROP PROCEDURE IF EXISTS sp_JobNo_BySearchFor_DeleteJobs;
DROP PROCEDURE IF EXISTS sp_Show_All_DeletedJobs;
DROP PROCEDURE IF EXISTS sp_Show_Dept_DeletedJobs;
DROP PROCEDURE IF EXISTS sp_Show_SearchByJobno_DeletedJobs;
DROP PROCEDURE IF EXISTS sp_retroJobs_Jobno_Department;
DROP PROCEDURE IF EXISTS sp_processingJob;
DROP PROCEDURE IF EXISTS sp_ProcessingJobs_BasedOn_Status;
DROP PROCEDURE IF EXISTS sp_ProcessingJobs_BasedOnSelection;
DROP PROCEDURE IF EXISTS sp_allotted_JobsForEmployee;
DROP PROCEDURE IF EXISTS sp_allJobs;
DROP PROCEDURE IF EXISTS sp_searchJobs;
DROP PROCEDURE IF EXISTS sp_SelectJobs_ByUserType;
DROP PROCEDURE IF EXISTS sp_SelectJobs_ByUserID;
DELIMITER //
CREATE PROCEDURE sp_ListWaitingJobs()
BEGIN
  SELECT v.* FROM vw_Jobs v WHERE v.JStatus IN (3, 4) ORDER BY v.CreateTime, v.JLID;
END //
CREATE PROCEDURE sp_ListWaitingJobs_Department(IN cuid INT)
BEGIN
  SELECT v.* FROM vw_Jobs v WHERE v.JStatus IN (3, 4) AND v.CUID = cuid ORDER BY v.CreateTime, v.JLID;
END //
CREATE PROCEDURE sp_ListWaitingJobs_Company(IN cid INT)
BEGIN
  SELECT v.* FROM vw_Jobs v WHERE v.JStatus IN (3, 4) AND v.CID = cid ORDER BY v.CreateTime, v.JLID;
END //
CREATE PROCEDURE sp_ListWaitingJobsExport(IN jobno VARCHAR(100))
BEGIN
  SELECT v.* FROM vw_Jobs v WHERE v.JStatus IN (3, 4) AND v.JobNo LIKE CONCAT(COALESCE(jobno, ''), '%')
  ORDER BY v.CreateTime, v.JLID;
END //
-- BindGridViewX condition 0 rtncode 100 and JobflowGridViewExport: the live jobs filtered by status
-- (JobStatus id), employee, job number, client and department; 0 or empty means any; @mark is unused.
CREATE PROCEDURE sp_ListWaitingJobs_FinalMarch28(IN jobno VARCHAR(100), IN mark INT, IN Eid VARCHAR(100),
  IN status INT, IN cid VARCHAR(100), IN cuid VARCHAR(100))
BEGIN
  SELECT v.* FROM vw_Jobs v
  WHERE IF(COALESCE(status, 0) = 0, v.JStatus NOT IN (1, 2), v.JStatus = status)
    AND (COALESCE(Eid, '0') IN ('0', '') OR v.AssignedTo = Eid)
    AND v.JobNo LIKE CONCAT(COALESCE(jobno, ''), '%')
    AND (COALESCE(cid, '0') IN ('0', '') OR v.CID = cid)
    AND (COALESCE(cuid, '0') IN ('0', '') OR v.CUID = cuid)
  ORDER BY v.CreateTime, v.JLID;
END //
CREATE PROCEDURE sp_JobNo_BySearch(IN jobno VARCHAR(100))
BEGIN
  SELECT v.* FROM vw_Jobs v WHERE v.JStatus IN (3, 4) AND v.JobNo LIKE CONCAT(jobno, '%') ORDER BY v.JobNo;
END //
-- The delete screen: jobs that may still be deleted (neither deleted nor completed).
CREATE PROCEDURE sp_listJobsForDelete_Department(IN cuid INT)
BEGIN
  SELECT v.* FROM vw_Jobs v WHERE v.JStatus NOT IN (1, 2) AND v.CUID = cuid ORDER BY v.CreateTime, v.JLID;
END //
CREATE PROCEDURE sp_dropdown_DeleteJob(IN cuid INT, IN jobno VARCHAR(100))
BEGIN
  SELECT v.* FROM vw_Jobs v WHERE v.JStatus NOT IN (1, 2) AND v.CUID = cuid AND v.JobNo LIKE CONCAT(jobno, '%')
  ORDER BY v.JobNo;
END //
CREATE PROCEDURE sp_Delete_jobs()
BEGIN
  SELECT v.* FROM vw_Jobs v WHERE v.JStatus NOT IN (1, 2) ORDER BY v.CreateTime, v.JLID;
END //
CREATE PROCEDURE sp_JobNo_BySearchFor_DeleteJobs(IN jobno VARCHAR(100))
BEGIN
  SELECT v.* FROM vw_Jobs v WHERE v.JStatus NOT IN (1, 2) AND v.JobNo LIKE CONCAT(jobno, '%') ORDER BY v.JobNo;
END //
CREATE PROCEDURE sp_Show_All_DeletedJobs()
BEGIN
  SELECT v.* FROM vw_Jobs v WHERE v.JStatus = 1 ORDER BY v.JLID;
END //
CREATE PROCEDURE sp_Show_Dept_DeletedJobs(IN cuid INT)
BEGIN
  SELECT v.* FROM vw_Jobs v WHERE v.JStatus = 1 AND v.CUID = cuid ORDER BY v.JLID;
END //
CREATE PROCEDURE sp_Show_SearchByJobno_DeletedJobs(IN cuid INT, IN jobno VARCHAR(100))
BEGIN
  SELECT v.* FROM vw_Jobs v WHERE v.JStatus = 1 AND v.CUID = cuid AND v.JobNo LIKE CONCAT(jobno, '%') ORDER BY v.JobNo;
END //
-- SearchByJobwithDepartment (delete screen, deleted jobs): a department's deleted jobs by number.
CREATE PROCEDURE sp_retroJobs_Jobno_Department(IN cuid INT, IN jobno VARCHAR(100))
BEGIN
  SELECT v.* FROM vw_Jobs v WHERE v.JStatus = 1 AND v.CUID = cuid AND v.JobNo LIKE CONCAT(jobno, '%') ORDER BY v.JobNo;
END //
CREATE PROCEDURE sp_processingJob()
BEGIN
  SELECT v.* FROM vw_Jobs v WHERE v.JStatus IN (5, 7, 9) ORDER BY v.JLID;
END //
-- Jobs being worked in the mode of user type @utype (2 MT, 3 QA, 4 Sup).
CREATE PROCEDURE sp_ProcessingJobs_BasedOn_Status(IN utype INT)
BEGIN
  SELECT v.* FROM vw_Jobs v WHERE v.JStatus = CASE utype WHEN 2 THEN 5 WHEN 3 THEN 7 WHEN 4 THEN 9 END ORDER BY v.JLID;
END //
CREATE PROCEDURE sp_ProcessingJobs_BasedOnSelection(IN jlid INT)
BEGIN
  SELECT v.* FROM vw_Jobs v WHERE v.JLID = jlid AND v.JStatus IN (5, 7, 9);
END //
-- The live jobs allotted to the employee of login @lid.
CREATE PROCEDURE sp_allotted_JobsForEmployee(IN lid INT)
BEGIN
  SELECT v.* FROM vw_Jobs v JOIN Login l ON l.RefTable = 'Employee' AND l.RefID = v.AssignedTo
  WHERE l.LID = lid AND v.JStatus NOT IN (1, 2) ORDER BY v.CreateTime, v.JLID;
END //
CREATE PROCEDURE sp_allJobs()
BEGIN
  SELECT v.* FROM vw_Jobs v ORDER BY v.JLID;
END //
CREATE PROCEDURE sp_searchJobs(IN jobno VARCHAR(100))
BEGIN
  SELECT v.* FROM vw_Jobs v WHERE v.JobNo LIKE CONCAT(jobno, '%') ORDER BY v.JobNo;
END //
-- ClassForJobs.jobFlowJobs: the live jobs allotted to employees of login type @logintype, or to @eid.
CREATE PROCEDURE sp_SelectJobs_ByUserType(IN logintype INT)
BEGIN
  SELECT v.*, l.UserID FROM vw_Jobs v JOIN Login l ON l.RefTable = 'Employee' AND l.RefID = v.AssignedTo
  WHERE l.UType = logintype AND v.JStatus NOT IN (1, 2) ORDER BY v.JLID;
END //
CREATE PROCEDURE sp_SelectJobs_ByUserID(IN eid INT)
BEGIN
  SELECT v.* FROM vw_Jobs v WHERE v.AssignedTo = eid AND v.JStatus NOT IN (1, 2) ORDER BY v.JLID;
END //
DELIMITER ;

-- Employees for assigning jobs and departments; lookups.
DROP PROCEDURE IF EXISTS sp_SelectEmployees_Assign;
DROP PROCEDURE IF EXISTS sp_EmployeesBasedOnModeOfSelection;
DROP PROCEDURE IF EXISTS sp_ModeConfirmationForJob;
DROP PROCEDURE IF EXISTS sp_Assign_EmployeeBySearch;
DROP PROCEDURE IF EXISTS sp_loginbasedon_users;
DROP PROCEDURE IF EXISTS sp_listbox_usertype;
DROP PROCEDURE IF EXISTS sp_job_login_all;
DROP PROCEDURE IF EXISTS sp_list_Employees_test;
DROP PROCEDURE IF EXISTS sp_dropdownbind_Listbox;
DROP PROCEDURE IF EXISTS sp_BindListbox_Usermode;
DROP PROCEDURE IF EXISTS sp_list_clients_test;
DROP PROCEDURE IF EXISTS sp_dropdownbind1;
DROP PROCEDURE IF EXISTS sp_departmentBasedOnClient;
DROP PROCEDURE IF EXISTS sp_Jobflow_ddlBind;
DROP PROCEDURE IF EXISTS sp_JobstatusBind;
DROP PROCEDURE IF EXISTS sp_performance;
DROP PROCEDURE IF EXISTS sp_Upload_Power;
DELIMITER //
CREATE PROCEDURE sp_SelectEmployees_Assign()
BEGIN
  SELECT v.* FROM vw_JobEmployees v WHERE v.UType IN (2, 3, 4) ORDER BY v.Name;
END //
CREATE PROCEDURE sp_EmployeesBasedOnModeOfSelection(IN mode VARCHAR(100))
BEGIN
  SELECT v.* FROM vw_JobEmployees v WHERE v.UserMode = mode ORDER BY v.Name;
END //
-- The login @lid when it works in mode @umode (no row otherwise).
CREATE PROCEDURE sp_ModeConfirmationForJob(IN lid INT, IN umode VARCHAR(100))
BEGIN
  SELECT v.* FROM vw_JobEmployees v WHERE v.LID = lid AND v.UserMode = umode;
END //
-- EmployeesBySerch / GridViewExport: employees by user id (prefix) in mode @umode (empty: any).
CREATE PROCEDURE sp_Assign_EmployeeBySearch(IN uid VARCHAR(100), IN umode VARCHAR(100))
BEGIN
  SELECT v.* FROM vw_JobEmployees v
  WHERE v.UType IN (2, 3, 4) AND v.UserID LIKE CONCAT(COALESCE(uid, ''), '%')
    AND (COALESCE(umode, '') = '' OR v.UserMode = umode)
  ORDER BY v.UserID;
END //
-- LoginBindBasedOnUser: the logins of the user type chosen in BindUserType (sent as @eid).
CREATE PROCEDURE sp_loginbasedon_users(IN eid INT)
BEGIN
  SELECT v.* FROM vw_JobEmployees v WHERE v.UType = eid ORDER BY v.UserID;
END //
-- BindListBox condition 0: employees of type @utype not (or no longer) assigned to department @cuid.
CREATE PROCEDURE sp_listbox_usertype(IN utype INT, IN cuid INT)
BEGIN
  SELECT v.* FROM vw_JobEmployees v WHERE v.UType = utype AND NOT EXISTS
    (SELECT 1 FROM EmpClient ec WHERE ec.EID = v.EID AND ec.CUID = cuid AND ec.DelStatus = 0)
  ORDER BY v.Name;
END //
-- Employees assigned to department @cuid: all, of user type @utype, of mode @umode.
CREATE PROCEDURE sp_job_login_all(IN cuid INT)
BEGIN
  SELECT v.* FROM vw_JobEmployees v JOIN EmpClient ec ON ec.EID = v.EID AND ec.DelStatus = 0
  WHERE ec.CUID = cuid ORDER BY v.Name;
END //
CREATE PROCEDURE sp_list_Employees_test(IN cuid INT, IN utype INT)
BEGIN
  SELECT v.* FROM vw_JobEmployees v JOIN EmpClient ec ON ec.EID = v.EID AND ec.DelStatus = 0
  WHERE ec.CUID = cuid AND v.UType = utype ORDER BY v.Name;
END //
CREATE PROCEDURE sp_dropdownbind_Listbox(IN cuid INT)
BEGIN
  CALL sp_job_login_all(cuid);
END //
CREATE PROCEDURE sp_BindListbox_Usermode(IN cuid INT, IN umode INT)
BEGIN
  SELECT v.* FROM vw_JobEmployees v JOIN EmpClient ec ON ec.EID = v.EID AND ec.DelStatus = 0
  WHERE ec.CUID = cuid AND v.UMode = umode ORDER BY v.Name;
END //
-- BindListBox condition 2: the departments employee @eid is assigned to.
CREATE PROCEDURE sp_list_clients_test(IN eid INT)
BEGIN
  SELECT ec.ECID, ec.EID, cu.CUID, cu.CID, c.Company, cu.ShortName, cu.Department
  FROM EmpClient ec JOIN ClientUser cu ON cu.CUID = ec.CUID JOIN Client c ON c.CID = cu.CID
  WHERE ec.EID = eid AND ec.DelStatus = 0 AND cu.DelStatus = 0 ORDER BY c.Company, cu.Department;
END //
-- The live departments (sp_departmentBasedOnClient: of client @cid).
CREATE PROCEDURE sp_dropdownbind1()
BEGIN
  SELECT cu.CUID, cu.CID, c.Company, cu.ShortName, cu.Department
  FROM ClientUser cu JOIN Client c ON c.CID = cu.CID
  WHERE cu.DelStatus = 0 AND c.DelStatus = 0 ORDER BY c.Company, cu.Department;
END //
CREATE PROCEDURE sp_departmentBasedOnClient(IN cid INT)
BEGIN
  SELECT cu.CUID, cu.CID, cu.ShortName, cu.Department FROM ClientUser cu
  WHERE cu.CID = cid AND cu.DelStatus = 0 ORDER BY cu.Department;
END //
-- The user types that work jobs (MT, QA, Sup).
CREATE PROCEDURE sp_Jobflow_ddlBind()
BEGIN
  SELECT ut.UTID, ut.TypeName FROM UserType ut WHERE ut.UTID IN (2, 3, 4) ORDER BY ut.UTID;
END //
CREATE PROCEDURE sp_JobstatusBind()
BEGIN
  SELECT s.JSID, s.StatusName FROM JobStatus s ORDER BY s.JSID;
END //
-- Finished stages per login and mode: jobs, lines, minutes.
CREATE PROCEDURE sp_performance()
BEGIN
  SELECT v.LID, v.UserID, v.Name, um.ModeName AS UserMode, COUNT(DISTINCT h.JLID) AS Jobs,
    SUM(h.LineCount) AS LineCount, SUM(TIMESTAMPDIFF(MINUTE, h.StartTime, h.EndTime)) AS Minutes
  FROM JobHistory h JOIN vw_JobEmployees v ON v.LID = h.LID LEFT JOIN UserMode um ON um.UMID = h.UMode
  WHERE h.EndTime IS NOT NULL
  GROUP BY v.LID, v.UserID, v.Name, um.ModeName ORDER BY v.UserID, um.ModeName;
END //
-- uploadPower: the upload right of the employee of login @lid.
CREATE PROCEDURE sp_Upload_Power(IN lid INT)
BEGIN
  SELECT e.EID, e.UploadRight FROM Login l JOIN Employee e ON l.RefTable = 'Employee' AND e.EID = l.RefID
  WHERE l.LID = lid;
END //
DELIMITER ;
