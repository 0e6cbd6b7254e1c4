-- Employees (CreateUser). EId/Eid = Employee.EID; @lid/@UpdateUid = Login.LID of the user acting.

-- insertCreateUser condition 1: a new employee and its login (user type @Utype, starting mode
-- = the user type for MT/QA/Sup); @cuid > 0 also assigns the employee to that department. All or
-- nothing: a taken user id leaves no Employee row.
DROP PROCEDURE IF EXISTS sp_Add_Employee1;
DELIMITER //
CREATE PROCEDURE sp_Add_Employee1(IN rtncode INT, IN cuid INT, IN pwd VARCHAR(100), IN userid VARCHAR(200),
  IN Empid VARCHAR(200), IN Ecode VARCHAR(200), IN Initial VARCHAR(50), IN uploadright INT,
  IN EId VARCHAR(200), IN Fname VARCHAR(500), IN Lname VARCHAR(200), IN Utype INT, IN desig VARCHAR(200),
  IN Address VARCHAR(200), IN Gender INT, IN MaritalStatus INT, IN phone VARCHAR(100), IN Dob DATETIME,
  IN Nationality VARCHAR(500), IN Email VARCHAR(500), IN Qualif VARCHAR(50), IN Contactperson TEXT,
  IN workstation INT, IN UpdateUid INT)
BEGIN
  DECLARE newEid INT;
  DECLARE EXIT HANDLER FOR SQLEXCEPTION BEGIN ROLLBACK; RESIGNAL; END;
  START TRANSACTION;
  INSERT INTO Employee (EmpID, ECode, Initial, FName, LName, Desig, Address, Gender, MaritalStatus, Phone,
    DOB, Nationality, Email, Qualif, ContactPerson, WorkStation, UploadRight, UpdatedUID)
  VALUES (Empid, Ecode, Initial, Fname, Lname, desig, Address, Gender, MaritalStatus, phone,
    Dob, Nationality, Email, Qualif, Contactperson, workstation, COALESCE(uploadright, 0), UpdateUid);
  SET newEid = LAST_INSERT_ID();
  INSERT INTO Login (UserID, Pwd, UType, UMode, RefTable, RefID, UpdatedUID)
  VALUES (userid, pwd, Utype, IF(Utype BETWEEN 2 AND 4, Utype, NULL), 'Employee', newEid, UpdateUid);
  IF cuid > 0 THEN
    INSERT INTO EmpClient (EID, CUID, UpdatedUID) VALUES (newEid, cuid, UpdateUid);
  END IF;
  COMMIT;
END //
DELIMITER ;

-- insertCreateUser condition 2: the employee's details, its login (user id, password, user type)
-- and upload right. A changed user type resets the mode to that type.
DROP PROCEDURE IF EXISTS sp_Upd_Employee;
DELIMITER //
CREATE PROCEDURE sp_Upd_Employee(IN rtncode INT, IN pwd VARCHAR(100), IN userid VARCHAR(200), IN uploadright INT,
  IN EId VARCHAR(200), IN Fname VARCHAR(500), IN Lname VARCHAR(200), IN Utype INT, IN desig VARCHAR(200),
  IN Address VARCHAR(200), IN Gender INT, IN MaritalStatus INT, IN phone VARCHAR(100), IN Dob DATETIME,
  IN Nationality VARCHAR(500), IN Email VARCHAR(500), IN Qualif VARCHAR(50), IN Contactperson TEXT,
  IN workstation INT, IN UpdateUid INT)
BEGIN
  UPDATE Employee e SET e.FName = Fname, e.LName = Lname, e.Desig = desig, e.Address = Address,
    e.Gender = Gender, e.MaritalStatus = MaritalStatus, e.Phone = phone, e.DOB = Dob,
    e.Nationality = Nationality, e.Email = Email, e.Qualif = Qualif, e.ContactPerson = Contactperson,
    e.WorkStation = workstation, e.UploadRight = COALESCE(uploadright, e.UploadRight),
    e.UpdatedDate = NOW(), e.UpdatedUID = UpdateUid
  WHERE e.EID = EId;
  UPDATE Login l SET l.UserID = COALESCE(userid, l.UserID), l.Pwd = COALESCE(pwd, l.Pwd),
    l.UMode = IF(l.UType = Utype, l.UMode, IF(Utype BETWEEN 2 AND 4, Utype, NULL)), l.UType = Utype,
    l.UpdatedDate = NOW(), l.UpdatedUID = UpdateUid
  WHERE l.RefTable = 'Employee' AND l.RefID = EId;
END //
DELIMITER ;

-- insertCreateUser condition 3: the employee's details with its employee id, code, initial and
-- upload right, and its user type (no user id or password).
DROP PROCEDURE IF EXISTS sp_AddUpdEmployee_Others;
DELIMITER //
CREATE PROCEDURE sp_AddUpdEmployee_Others(IN Empid VARCHAR(200), IN Ecode VARCHAR(200), IN Initial VARCHAR(50),
  IN uploadright INT,
  IN EId VARCHAR(200), IN Fname VARCHAR(500), IN Lname VARCHAR(200), IN Utype INT, IN desig VARCHAR(200),
  IN Address VARCHAR(200), IN Gender INT, IN MaritalStatus INT, IN phone VARCHAR(100), IN Dob DATETIME,
  IN Nationality VARCHAR(500), IN Email VARCHAR(500), IN Qualif VARCHAR(50), IN Contactperson TEXT,
  IN workstation INT, IN UpdateUid INT)
BEGIN
  UPDATE Employee e SET e.EmpID = Empid, e.ECode = Ecode, e.Initial = Initial, e.FName = Fname,
    e.LName = Lname, e.Desig = desig, e.Address = Address, e.Gender = Gender,
    e.MaritalStatus = MaritalStatus, e.Phone = phone, e.DOB = Dob, e.Nationality = Nationality,
    e.Email = Email, e.Qualif = Qualif, e.ContactPerson = Contactperson, e.WorkStation = workstation,
    e.UploadRight = COALESCE(uploadright, e.UploadRight), e.UpdatedDate = NOW(), e.UpdatedUID = UpdateUid
  WHERE e.EID = EId;
  UPDATE Login l SET l.UMode = IF(l.UType = Utype, l.UMode, IF(Utype BETWEEN 2 AND 4, Utype, NULL)),
    l.UType = Utype, l.UpdatedDate = NOW(), l.UpdatedUID = UpdateUid
  WHERE l.RefTable = 'Employee' AND l.RefID = EId AND Utype > 0;
END //
DELIMITER ;

-- chechForDuplictaion 1/2/3: the employees (live or deleted) already holding the value.
DROP PROCEDURE IF EXISTS sp_checkDuplicateEmpId;
DELIMITER //
CREATE PROCEDURE sp_checkDuplicateEmpId(IN Empid VARCHAR(200))
BEGIN
  SELECT e.EID, e.EmpID, e.ECode, e.Initial, e.FName, e.LName, e.DelStatus FROM Employee e WHERE e.EmpID = Empid;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_checkDuplicateEmpCode;
DELIMITER //
CREATE PROCEDURE sp_checkDuplicateEmpCode(IN Ecode VARCHAR(200))
BEGIN
  SELECT e.EID, e.EmpID, e.ECode, e.Initial, e.FName, e.LName, e.DelStatus FROM Employee e WHERE e.ECode = Ecode;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_checkDuplicateInitial;
DELIMITER //
CREATE PROCEDURE sp_checkDuplicateInitial(IN Initial VARCHAR(50))
BEGIN
  SELECT e.EID, e.EmpID, e.ECode, e.Initial, e.FName, e.LName, e.DelStatus FROM Employee e WHERE e.Initial = Initial;
END //
DELIMITER ;

-- DeleteEmployee / RestoreEmployee: the employee and its login (soft delete); rows changed.
DROP PROCEDURE IF EXISTS sp_Del_Emp;
DELIMITER //
CREATE PROCEDURE sp_Del_Emp(IN Eid INT, IN lid INT)
BEGIN
  UPDATE Employee e SET e.DelStatus = 1, e.UpdatedDate = NOW(), e.UpdatedUID = lid WHERE e.EID = Eid;
  UPDATE Login l SET l.DelStatus = 1, l.UpdatedDate = NOW(), l.UpdatedUID = lid
  WHERE l.RefTable = 'Employee' AND l.RefID = Eid;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_Restore_Emp;
DELIMITER //
CREATE PROCEDURE sp_Restore_Emp(IN Eid INT)
BEGIN
  UPDATE Employee e SET e.DelStatus = 0, e.UpdatedDate = NOW() WHERE e.EID = Eid;
  UPDATE Login l SET l.DelStatus = 0, l.UpdatedDate = NOW() WHERE l.RefTable = 'Employee' AND l.RefID = Eid;
END //
DELIMITER ;

-- updatePassword: the employee's login password (@Eid = EID as text; the text dates are not used).
DROP PROCEDURE IF EXISTS sp_update_pwd;
DELIMITER //
CREATE PROCEDURE sp_update_pwd(IN Eid VARCHAR(100), IN pwd VARCHAR(100), IN cdate VARCHAR(100), IN udate VARCHAR(100))
BEGIN
  UPDATE Login l SET l.Pwd = pwd, l.UpdatedDate = NOW() WHERE l.RefTable = 'Employee' AND l.RefID = Eid;
END //
DELIMITER ;

-- BindGridView 1 / 2, BindGridViewBySerch, BindDeletedData: employees with their login and station.
DROP PROCEDURE IF EXISTS sp_AllEmployee;
DELIMITER //
CREATE PROCEDURE sp_AllEmployee()
BEGIN
  SELECT e.EID, e.EmpID, e.ECode, e.Initial, e.FName, e.LName, e.Desig, e.Phone, e.Email, l.LID, l.UserID,
         l.UType, ut.TypeName AS UserType, e.WorkStation, w.WSName, e.UploadRight
  FROM Employee e JOIN Login l ON l.RefTable = 'Employee' AND l.RefID = e.EID
  LEFT JOIN UserType ut ON ut.UTID = l.UType LEFT JOIN WorkStation w ON w.WSID = e.WorkStation
  WHERE e.DelStatus = 0 ORDER BY e.FName, e.LName;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_AllEmployee_WorkType;
DELIMITER //
CREATE PROCEDURE sp_AllEmployee_WorkType(IN type INT)
BEGIN
  SELECT e.EID, e.EmpID, e.ECode, e.Initial, e.FName, e.LName, e.Desig, e.Phone, e.Email, l.LID, l.UserID,
         l.UType, ut.TypeName AS UserType, e.WorkStation, w.WSName, e.UploadRight
  FROM Employee e JOIN Login l ON l.RefTable = 'Employee' AND l.RefID = e.EID
  LEFT JOIN UserType ut ON ut.UTID = l.UType LEFT JOIN WorkStation w ON w.WSID = e.WorkStation
  WHERE e.DelStatus = 0 AND e.WorkStation = type ORDER BY e.FName, e.LName;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_AllEmployee_BySearch;
DELIMITER //
CREATE PROCEDURE sp_AllEmployee_BySearch(IN fname VARCHAR(100))
BEGIN
  SELECT e.EID, e.EmpID, e.ECode, e.Initial, e.FName, e.LName, e.Desig, e.Phone, e.Email, l.LID, l.UserID,
         l.UType, ut.TypeName AS UserType, e.WorkStation, w.WSName, e.UploadRight
  FROM Employee e JOIN Login l ON l.RefTable = 'Employee' AND l.RefID = e.EID
  LEFT JOIN UserType ut ON ut.UTID = l.UType LEFT JOIN WorkStation w ON w.WSID = e.WorkStation
  WHERE e.DelStatus = 0 AND e.FName LIKE CONCAT(fname, '%') ORDER BY e.FName, e.LName;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_AllDeletedEmpl;
DELIMITER //
CREATE PROCEDURE sp_AllDeletedEmpl(IN utype INT)
BEGIN
  SELECT e.EID, e.EmpID, e.ECode, e.Initial, e.FName, e.LName, e.Desig, e.Phone, e.Email, l.LID, l.UserID,
         l.UType, ut.TypeName AS UserType, e.WorkStation, w.WSName, e.UploadRight
  FROM Employee e JOIN Login l ON l.RefTable = 'Employee' AND l.RefID = e.EID
  LEFT JOIN UserType ut ON ut.UTID = l.UType LEFT JOIN WorkStation w ON w.WSID = e.WorkStation
  WHERE e.DelStatus = 1 AND l.UType = utype ORDER BY e.FName, e.LName;
END //
DELIMITER ;

-- BindWorkStation, BindUserType (the types an employee can have: not Client).
DROP PROCEDURE IF EXISTS sp_SelWork;
DELIMITER //
CREATE PROCEDURE sp_SelWork()
BEGIN
  SELECT w.WSID, w.WSName FROM WorkStation w WHERE w.DelStatus = 0 ORDER BY w.WSID;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_ddlcreateuser_test;
DELIMITER //
CREATE PROCEDURE sp_ddlcreateuser_test()
BEGIN
  SELECT t.UTID, t.TypeName FROM UserType t WHERE t.UTID <> 5 ORDER BY t.UTID;
END //
DELIMITER ;

-- BindTextBox: one employee (@Eid = EID) with its login, for editing.
DROP PROCEDURE IF EXISTS sp_SelOneEmp;
DELIMITER //
CREATE PROCEDURE sp_SelOneEmp(IN Eid VARCHAR(200))
BEGIN
  SELECT e.EID, e.EmpID, e.ECode, e.Initial, e.FName, e.LName, e.Desig, e.Address, e.Gender, e.MaritalStatus,
         e.Phone, e.DOB, e.Nationality, e.Email, e.Qualif, e.ContactPerson, e.WorkStation, e.UploadRight,
         e.DelStatus, l.LID, l.UserID, l.Pwd, l.UType, l.UMode
  FROM Employee e LEFT JOIN Login l ON l.RefTable = 'Employee' AND l.RefID = e.EID
  WHERE e.EID = Eid;
END //
DELIMITER ;

-- SelByUID: the login holding a user id (live or deleted, employee or department), with its employee.
DROP PROCEDURE IF EXISTS sp_sel_userid;
DELIMITER //
CREATE PROCEDURE sp_sel_userid(IN uid VARCHAR(200))
BEGIN
  SELECT l.LID, l.UserID, l.UType, l.UMode, l.RefTable, l.RefID, l.DelStatus,
         e.EID, e.EmpID, e.ECode, e.Initial, e.FName, e.LName
  FROM Login l LEFT JOIN Employee e ON l.RefTable = 'Employee' AND e.EID = l.RefID
  WHERE l.UserID = uid;
END //
DELIMITER ;

-- BindUserMode: the modes open to a user (the caller sends its user id; a mode name works too):
-- those up to its user type (MT: MT; QA: MT, QA; Sup: all three).
DROP PROCEDURE IF EXISTS sp_Bind_UserMode;
DELIMITER //
CREATE PROCEDURE sp_Bind_UserMode(IN umode VARCHAR(100))
BEGIN
  SELECT m.UMID, m.ModeName FROM UserMode m
  WHERE m.UMID <= COALESCE((SELECT l.UType FROM Login l WHERE l.UserID = umode),
                           (SELECT m2.UMID FROM UserMode m2 WHERE m2.ModeName = umode))
  ORDER BY m.UMID;
END //
DELIMITER ;

-- TotalTimeAndLineCount (@userid = LID): time worked and lines of the stages finished.
DROP PROCEDURE IF EXISTS sp_TotalTimeAndLineCount;
DELIMITER //
CREATE PROCEDURE sp_TotalTimeAndLineCount(IN userid INT)
BEGIN
  SELECT COUNT(h.JHID) AS JobCount,
         SEC_TO_TIME(COALESCE(SUM(TIMESTAMPDIFF(SECOND, h.StartTime, h.EndTime)), 0)) AS TotalTime,
         COALESCE(SUM(h.LineCount), 0) AS LineCount
  FROM JobHistory h WHERE h.LID = userid AND h.EndTime IS NOT NULL;
END //
DELIMITER ;

-- CountOfAssigedJobs (@lid = LID): the jobs assigned to that login's employee and not yet picked.
DROP PROCEDURE IF EXISTS sp_countOfAssignedJobs;
DELIMITER //
CREATE PROCEDURE sp_countOfAssignedJobs(IN lid INT)
BEGIN
  SELECT COUNT(j.JLID) AS AssignedJobs
  FROM JobList j JOIN Login l ON l.RefTable = 'Employee' AND l.RefID = j.AssignedTo
  WHERE l.LID = lid AND j.JStatus = 4;
END //
DELIMITER ;
