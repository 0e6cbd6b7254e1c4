-- CreateClient: clients (hospitals), their departments (ClientUser, each with a Login of type 5)
-- and doctors.

-- insertCreateClient: a client, its first department and that department's login. No password is
-- sent: the login's password starts as the login id. @rtncode, @condition and @eid are not stored.
DROP PROCEDURE IF EXISTS sp_Insert_Client_User_Login;
DELIMITER //
CREATE PROCEDURE sp_Insert_Client_User_Login(IN company VARCHAR(200), IN rtncode INT, IN `condition` INT,
  IN WdCompany VARCHAR(200), IN WdAuthor VARCHAR(200), IN addrs VARCHAR(200), IN contactp VARCHAR(200),
  IN desigcp VARCHAR(200), IN phone VARCHAR(200), IN fax VARCHAR(200), IN email VARCHAR(200),
  IN lcmode INT, IN fileformat INT, IN vpath VARCHAR(200), IN upath VARCHAR(200), IN updateduid INT,
  IN login VARCHAR(50), IN eid INT, IN sname VARCHAR(200), IN department VARCHAR(200), IN ip VARCHAR(200))
BEGIN
  DECLARE newcid, newcuid INT;
  DECLARE EXIT HANDLER FOR SQLEXCEPTION BEGIN ROLLBACK; RESIGNAL; END;
  START TRANSACTION;
  INSERT INTO Client (Company, WdCompany, WdAuthor, Address, ContactPerson, DesigCP, Phone, Fax, Email,
    LCMode, FileFormat, VPath, UPath, UpdatedUID)
  VALUES (company, WdCompany, WdAuthor, addrs, contactp, desigcp, phone, fax, email, lcmode, fileformat,
    vpath, upath, updateduid);
  SET newcid = LAST_INSERT_ID();
  INSERT INTO ClientUser (CID, ShortName, Department, UpdatedUID) VALUES (newcid, sname, department, updateduid);
  SET newcuid = LAST_INSERT_ID();
  INSERT INTO Login (UserID, Pwd, UType, UMode, RefTable, RefID, IPAddress, UpdatedUID)
  VALUES (login, login, 5, NULL, 'ClientUser', newcuid, ip, updateduid);
  COMMIT;
END //
DELIMITER ;

-- insertDoctorDetails (rtncode <> 1): a doctor of the department @cuid.
DROP PROCEDURE IF EXISTS sp_AddDoctors;
DELIMITER //
CREATE PROCEDURE sp_AddDoctors(IN cuid INT, IN fname VARCHAR(200), IN lname VARCHAR(200), IN mname VARCHAR(200),
  IN desig VARCHAR(200), IN mpn VARCHAR(100), IN uid INT)
BEGIN
  INSERT INTO Doctor (CUID, FName, LName, MName, Desig, MPN, UpdatedUID)
  VALUES (cuid, fname, lname, mname, desig, mpn, uid);
END //
DELIMITER ;

-- insertDoctorDetails (rtncode 1): edit the doctor @cumid.
DROP PROCEDURE IF EXISTS sp_update_doctors;
DELIMITER //
CREATE PROCEDURE sp_update_doctors(IN cumid INT, IN cuid INT, IN fname VARCHAR(200), IN lname VARCHAR(200),
  IN mname VARCHAR(200), IN desig VARCHAR(200), IN mpn VARCHAR(100))
BEGIN
  UPDATE Doctor d SET d.CUID = cuid, d.FName = fname, d.LName = lname, d.MName = mname, d.Desig = desig,
    d.MPN = mpn, d.UpdatedDate = NOW()
  WHERE d.CUMID = cumid;
END //
DELIMITER ;

-- changePassword: the login @uid gets @newpwd when @oldpwd is its password; rows changed (0 or 1).
DROP PROCEDURE IF EXISTS sp_changepassword;
DELIMITER //
CREATE PROCEDURE sp_changepassword(IN uid INT, IN newpwd VARCHAR(100), IN oldpwd VARCHAR(100), IN ip VARCHAR(100))
BEGIN
  UPDATE Login l SET l.Pwd = newpwd, l.IPAddress = ip, l.UpdatedDate = NOW(), l.UpdatedUID = uid
  WHERE l.LID = uid AND l.DelStatus = 0 AND l.Pwd = CONVERT(oldpwd USING utf8mb4) COLLATE utf8mb4_bin;
END //
DELIMITER ;

-- insertnewID: a new account id (rtncode 1) or abbreviation id (rtncode 2).
DROP PROCEDURE IF EXISTS sp_new_accountId;
DELIMITER //
CREATE PROCEDURE sp_new_accountId(IN id VARCHAR(100))
BEGIN
  INSERT INTO AccountId (AccountID) VALUES (id);
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_new_abbreviationId;
DELIMITER //
CREATE PROCEDURE sp_new_abbreviationId(IN id VARCHAR(100))
BEGIN
  INSERT INTO AbbreviationId (AbbreviationID) VALUES (id);
END //
DELIMITER ;

-- Client lists: live (sp_all_client2, sp_Company_BySearch by company name prefix), deleted.
DROP PROCEDURE IF EXISTS sp_all_client2;
DELIMITER //
CREATE PROCEDURE sp_all_client2()
BEGIN
  SELECT c.CID, c.Company, c.AccountID, c.AbbreviationID, c.WdCompany, c.WdAuthor, c.Address, c.ContactPerson,
         c.DesigCP, c.Phone, c.Fax, c.Email, c.LCMode, c.FileFormat, c.VPath, c.UPath, c.CreatedDate, c.UpdatedDate
  FROM Client c WHERE c.DelStatus = 0 ORDER BY c.Company;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_Company_BySearch;
DELIMITER //
CREATE PROCEDURE sp_Company_BySearch(IN company VARCHAR(100))
BEGIN
  SELECT c.CID, c.Company, c.AccountID, c.AbbreviationID, c.WdCompany, c.WdAuthor, c.Address, c.ContactPerson,
         c.DesigCP, c.Phone, c.Fax, c.Email, c.LCMode, c.FileFormat, c.VPath, c.UPath, c.CreatedDate, c.UpdatedDate
  FROM Client c WHERE c.DelStatus = 0 AND c.Company LIKE CONCAT(company, '%') ORDER BY c.Company;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_all_delete_clients;
DELIMITER //
CREATE PROCEDURE sp_all_delete_clients()
BEGIN
  SELECT c.CID, c.Company, c.Address, c.ContactPerson, c.Phone, c.Email, c.UpdatedDate
  FROM Client c WHERE c.DelStatus = 1 ORDER BY c.Company;
END //
DELIMITER ;

-- GridViewExport("sp_Company_BySearch_Export", company): the clients of the search, for export.
DROP PROCEDURE IF EXISTS sp_Company_BySearch_Export;
DELIMITER //
CREATE PROCEDURE sp_Company_BySearch_Export(IN company VARCHAR(100))
BEGIN
  SELECT c.Company, c.AccountID, c.AbbreviationID, c.Address, c.ContactPerson, c.DesigCP, c.Phone, c.Fax, c.Email
  FROM Client c WHERE c.DelStatus = 0 AND c.Company LIKE CONCAT(company, '%') ORDER BY c.Company;
END //
DELIMITER ;

-- GridViewExport("sp_AllEmployee_BySearch_Export", fname, worktype): live employees by first-name
-- prefix and work station (id or name; empty = any), for export.
DROP PROCEDURE IF EXISTS sp_AllEmployee_BySearch_Export;
DELIMITER //
CREATE PROCEDURE sp_AllEmployee_BySearch_Export(IN fname VARCHAR(100), IN worktype VARCHAR(100))
BEGIN
  SELECT e.EmpID, e.ECode, e.Initial, e.FName, e.LName, e.Desig, e.Phone, e.Email, l.UserID,
         ut.TypeName AS UserType, w.WSName
  FROM Employee e JOIN Login l ON l.RefTable = 'Employee' AND l.RefID = e.EID
  LEFT JOIN UserType ut ON ut.UTID = l.UType LEFT JOIN WorkStation w ON w.WSID = e.WorkStation
  WHERE e.DelStatus = 0 AND e.FName LIKE CONCAT(IFNULL(fname, ''), '%')
    AND (IFNULL(worktype, '') = '' OR CAST(e.WorkStation AS CHAR) = worktype OR w.WSName = worktype)
  ORDER BY e.FName, e.LName;
END //
DELIMITER ;

-- BindTextBox: one client.
DROP PROCEDURE IF EXISTS sp_Select_client;
DELIMITER //
CREATE PROCEDURE sp_Select_client(IN cid INT)
BEGIN
  SELECT c.CID, c.Company, c.AccountID, c.AbbreviationID, c.WdCompany, c.WdAuthor, c.Address, c.ContactPerson,
         c.DesigCP, c.Phone, c.Fax, c.Email, c.LCMode, c.FileFormat, c.VPath, c.UPath, c.DelStatus
  FROM Client c WHERE c.CID = cid;
END //
DELIMITER ;

-- updateCreateClient: the client's details (@rtncode and @condition are not stored).
DROP PROCEDURE IF EXISTS sp_CLIENT_UPDATE;
DELIMITER //
CREATE PROCEDURE sp_CLIENT_UPDATE(IN rtncode INT, IN `condition` INT, IN cid INT, IN WdCompany VARCHAR(200),
  IN WdAuthor VARCHAR(200), IN company VARCHAR(200), IN addrs VARCHAR(200), IN contactp VARCHAR(200),
  IN desigcp VARCHAR(200), IN phone VARCHAR(200), IN fax VARCHAR(200), IN email VARCHAR(200), IN lcmode INT,
  IN vpath VARCHAR(200), IN upath VARCHAR(200), IN updateduid INT, IN fileformat INT)
BEGIN
  UPDATE Client c SET c.WdCompany = WdCompany, c.WdAuthor = WdAuthor, c.Company = company, c.Address = addrs,
    c.ContactPerson = contactp, c.DesigCP = desigcp, c.Phone = phone, c.Fax = fax, c.Email = email,
    c.LCMode = lcmode, c.VPath = vpath, c.UPath = upath, c.FileFormat = fileformat,
    c.UpdatedUID = updateduid, c.UpdatedDate = NOW()
  WHERE c.CID = cid;
END //
DELIMITER ;

-- deleteClient: the client, its departments and their logins get DelStatus 1; restoreClient undoes it
-- (sp_Restore_Clients), or restores one department and its login (sp_Restore_ClientsUsers).
DROP PROCEDURE IF EXISTS sp_status_update;
DELIMITER //
CREATE PROCEDURE sp_status_update(IN cid INT)
BEGIN
  UPDATE Client c LEFT JOIN ClientUser cu ON cu.CID = c.CID
  LEFT JOIN Login l ON l.RefTable = 'ClientUser' AND l.RefID = cu.CUID
  SET c.DelStatus = 1, c.UpdatedDate = NOW(), cu.DelStatus = 1, cu.UpdatedDate = NOW(), l.DelStatus = 1
  WHERE c.CID = cid;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_Restore_Clients;
DELIMITER //
CREATE PROCEDURE sp_Restore_Clients(IN cid INT)
BEGIN
  UPDATE Client c LEFT JOIN ClientUser cu ON cu.CID = c.CID
  LEFT JOIN Login l ON l.RefTable = 'ClientUser' AND l.RefID = cu.CUID
  SET c.DelStatus = 0, c.UpdatedDate = NOW(), cu.DelStatus = 0, cu.UpdatedDate = NOW(), l.DelStatus = 0
  WHERE c.CID = cid;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_Restore_ClientsUsers;
DELIMITER //
CREATE PROCEDURE sp_Restore_ClientsUsers(IN cuid INT)
BEGIN
  UPDATE ClientUser cu LEFT JOIN Login l ON l.RefTable = 'ClientUser' AND l.RefID = cu.CUID
  SET cu.DelStatus = 0, cu.UpdatedDate = NOW(), l.DelStatus = 0
  WHERE cu.CUID = cuid;
END //
DELIMITER ;

-- deleteClientuser: a doctor (rtncode 1), or a department and its login.
DROP PROCEDURE IF EXISTS sp_delete_doctor;
DELIMITER //
CREATE PROCEDURE sp_delete_doctor(IN cumid INT)
BEGIN
  UPDATE Doctor d SET d.DelStatus = 1, d.UpdatedDate = NOW() WHERE d.CUMID = cumid;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_delete_clientuser;
DELIMITER //
CREATE PROCEDURE sp_delete_clientuser(IN cuid INT)
BEGIN
  UPDATE ClientUser cu LEFT JOIN Login l ON l.RefTable = 'ClientUser' AND l.RefID = cu.CUID
  SET cu.DelStatus = 1, cu.UpdatedDate = NOW(), l.DelStatus = 1
  WHERE cu.CUID = cuid;
END //
DELIMITER ;

-- Addclientuser: a department of the client @company with its login (@login / @pwd). A duplicate
-- department, short name or login fails with SQL Server's text, which the caller compares.
DROP PROCEDURE IF EXISTS sp_adding_departments;
DELIMITER //
CREATE PROCEDURE sp_adding_departments(IN company VARCHAR(200), IN sname VARCHAR(200), IN department VARCHAR(200),
  IN login VARCHAR(50), IN pwd VARCHAR(200), IN ip VARCHAR(200), IN updateduid INT)
BEGIN
  DECLARE newcid INT;
  DECLARE EXIT HANDLER FOR SQLEXCEPTION BEGIN ROLLBACK; RESIGNAL; END;
  SET newcid = (SELECT c.CID FROM Client c WHERE c.Company = company AND c.DelStatus = 0);
  IF EXISTS (SELECT 1 FROM ClientUser cu WHERE cu.CID = newcid AND cu.Department = department) THEN
    SIGNAL SQLSTATE '23000' SET MYSQL_ERRNO = 1062, MESSAGE_TEXT = 'Violation of UNIQUE KEY constraint ''UN_clientuser_cid_department''. Cannot insert duplicate key in object ''ClientUser''.\r\nViolation of UNIQUE KEY constraint ''UN_login_refid_reftable''. Cannot insert duplicate key in object ''Login''.\r\nThe statement has been terminated.\r\nThe statement has been terminated.';
  END IF;
  IF EXISTS (SELECT 1 FROM ClientUser cu WHERE cu.ShortName = sname) THEN
    SIGNAL SQLSTATE '23000' SET MYSQL_ERRNO = 1062, MESSAGE_TEXT = 'Violation of UNIQUE KEY constraint ''UQ_clientuser_shortname''. Cannot insert duplicate key in object ''ClientUser''.\r\nViolation of UNIQUE KEY constraint ''UN_login_refid_reftable''. Cannot insert duplicate key in object ''Login''.\r\nThe statement has been terminated.\r\nThe statement has been terminated.';
  END IF;
  IF EXISTS (SELECT 1 FROM Login l WHERE l.UserID = login) THEN
    SIGNAL SQLSTATE '23000' SET MYSQL_ERRNO = 1062, MESSAGE_TEXT = 'Violation of UNIQUE KEY constraint ''UQ_login_userid''. Cannot insert duplicate key in object ''Login''.The statement has been terminated.';
  END IF;
  START TRANSACTION;
  INSERT INTO ClientUser (CID, ShortName, Department, UpdatedUID) VALUES (newcid, sname, department, updateduid);
  INSERT INTO Login (UserID, Pwd, UType, UMode, RefTable, RefID, IPAddress, UpdatedUID)
  VALUES (login, pwd, 5, NULL, 'ClientUser', LAST_INSERT_ID(), ip, updateduid);
  COMMIT;
END //
DELIMITER ;

-- updateuserClient: a department's names and its login's user id and password; @udate is the
-- update time (@cdate is not stored).
DROP PROCEDURE IF EXISTS sp_update_clientuserX;
DELIMITER //
CREATE PROCEDURE sp_update_clientuserX(IN sname VARCHAR(200), IN department VARCHAR(200), IN login VARCHAR(50),
  IN pwd VARCHAR(200), IN cuid INT, IN cdate DATETIME, IN udate DATETIME)
BEGIN
  UPDATE ClientUser cu LEFT JOIN Login l ON l.RefTable = 'ClientUser' AND l.RefID = cu.CUID
  SET cu.ShortName = sname, cu.Department = department, cu.UpdatedDate = IFNULL(udate, NOW()),
      l.UserID = login, l.Pwd = pwd, l.UpdatedDate = IFNULL(udate, NOW())
  WHERE cu.CUID = cuid;
END //
DELIMITER ;

-- Departments (each with its login): of a client by id (sp_Departments_ByAdd) or name
-- (sp_all_Departments), of the hospital of department @cuid (sp_Departments_hospital), deleted ones
-- of a client (sp_select_deleted_Departments); sp_Department_Doctors: live departments to pick for doctors.
DROP PROCEDURE IF EXISTS sp_Departments_ByAdd;
DELIMITER //
CREATE PROCEDURE sp_Departments_ByAdd(IN cid INT)
BEGIN
  SELECT c.CID, c.Company, cu.CUID, cu.ShortName, cu.Department, l.LID, l.UserID, l.Pwd, cu.CreatedDate, cu.UpdatedDate
  FROM ClientUser cu JOIN Client c ON c.CID = cu.CID
  LEFT JOIN Login l ON l.RefTable = 'ClientUser' AND l.RefID = cu.CUID
  WHERE cu.CID = cid AND cu.DelStatus = 0 ORDER BY cu.Department;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_all_Departments;
DELIMITER //
CREATE PROCEDURE sp_all_Departments(IN company VARCHAR(200))
BEGIN
  SELECT c.CID, c.Company, cu.CUID, cu.ShortName, cu.Department, l.LID, l.UserID, l.Pwd, cu.CreatedDate, cu.UpdatedDate
  FROM ClientUser cu JOIN Client c ON c.CID = cu.CID
  LEFT JOIN Login l ON l.RefTable = 'ClientUser' AND l.RefID = cu.CUID
  WHERE c.Company = company AND cu.DelStatus = 0 ORDER BY cu.Department;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_Departments_hospital;
DELIMITER //
CREATE PROCEDURE sp_Departments_hospital(IN cuid INT)
BEGIN
  SELECT c.CID, c.Company, cu.CUID, cu.ShortName, cu.Department, l.LID, l.UserID, l.Pwd, cu.CreatedDate, cu.UpdatedDate
  FROM ClientUser me JOIN Client c ON c.CID = me.CID JOIN ClientUser cu ON cu.CID = c.CID
  LEFT JOIN Login l ON l.RefTable = 'ClientUser' AND l.RefID = cu.CUID
  WHERE me.CUID = cuid AND cu.DelStatus = 0 ORDER BY cu.Department;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_select_deleted_Departments;
DELIMITER //
CREATE PROCEDURE sp_select_deleted_Departments(IN company VARCHAR(100))
BEGIN
  SELECT c.CID, c.Company, cu.CUID, cu.ShortName, cu.Department, l.LID, l.UserID, cu.UpdatedDate
  FROM ClientUser cu JOIN Client c ON c.CID = cu.CID
  LEFT JOIN Login l ON l.RefTable = 'ClientUser' AND l.RefID = cu.CUID
  WHERE c.Company = company AND cu.DelStatus = 1 ORDER BY cu.Department;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_Department_Doctors;
DELIMITER //
CREATE PROCEDURE sp_Department_Doctors(IN company VARCHAR(100))
BEGIN
  SELECT c.CID, c.Company, cu.CUID, cu.ShortName, cu.Department
  FROM ClientUser cu JOIN Client c ON c.CID = cu.CID
  WHERE c.Company = company AND cu.DelStatus = 0 ORDER BY cu.Department;
END //
DELIMITER ;

-- NumberOfDeptNChildGrid / BindGridViewChild (rtncode 1): how many live departments the client has.
DROP PROCEDURE IF EXISTS sp_Number_Department;
DELIMITER //
CREATE PROCEDURE sp_Number_Department(IN cid INT)
BEGIN
  SELECT c.CID, c.Company, COUNT(cu.CUID) AS NumberOfDepartments
  FROM Client c LEFT JOIN ClientUser cu ON cu.CID = c.CID AND cu.DelStatus = 0
  WHERE c.CID = cid GROUP BY c.CID, c.Company;
END //
DELIMITER ;

-- BindClient: the live clients to pick for doctors.
DROP PROCEDURE IF EXISTS sp_Client_Doctors;
DELIMITER //
CREATE PROCEDURE sp_Client_Doctors()
BEGIN
  SELECT c.CID, c.Company FROM Client c WHERE c.DelStatus = 0 ORDER BY c.Company;
END //
DELIMITER ;

-- Doctors of live departments: all (GridViewDoctor) or of department @cuid (BindGridViewChild
-- rtncode 2).
DROP PROCEDURE IF EXISTS sp_all_doctors;
DELIMITER //
CREATE PROCEDURE sp_all_doctors(IN cuid INT)
BEGIN
  SELECT d.CUMID, d.CUID, d.FName, d.LName, d.MName, d.Desig, d.MPN, cu.ShortName, cu.Department, c.CID, c.Company
  FROM Doctor d JOIN ClientUser cu ON cu.CUID = d.CUID JOIN Client c ON c.CID = cu.CID
  WHERE d.DelStatus = 0 AND cu.DelStatus = 0 AND c.DelStatus = 0
    AND (cuid IS NULL OR d.CUID = cuid)
  ORDER BY c.Company, cu.Department, d.LName, d.FName;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_select_doctor;
DELIMITER //
CREATE PROCEDURE sp_select_doctor(IN cumid INT)
BEGIN
  SELECT d.CUMID, d.CUID, d.FName, d.LName, d.MName, d.Desig, d.MPN, cu.ShortName, cu.Department, c.CID, c.Company
  FROM Doctor d JOIN ClientUser cu ON cu.CUID = d.CUID JOIN Client c ON c.CID = cu.CID
  WHERE d.CUMID = cumid;
END //
DELIMITER ;

-- Department logins with passwords: of the client @cid (AllUserUserIdPassword), of all live clients.
DROP PROCEDURE IF EXISTS sp_showUserIdPassword_UnderHospitals;
DELIMITER //
CREATE PROCEDURE sp_showUserIdPassword_UnderHospitals(IN cid INT)
BEGIN
  SELECT c.CID, c.Company, cu.CUID, cu.ShortName, cu.Department, l.LID, l.UserID, l.Pwd
  FROM ClientUser cu JOIN Client c ON c.CID = cu.CID JOIN Login l ON l.RefTable = 'ClientUser' AND l.RefID = cu.CUID
  WHERE c.CID = cid AND cu.DelStatus = 0 ORDER BY cu.Department;
END //
DELIMITER ;

DROP PROCEDURE IF EXISTS sp_showUserIdPassword;
DELIMITER //
CREATE PROCEDURE sp_showUserIdPassword()
BEGIN
  SELECT c.CID, c.Company, cu.CUID, cu.ShortName, cu.Department, l.LID, l.UserID, l.Pwd
  FROM ClientUser cu JOIN Client c ON c.CID = cu.CID JOIN Login l ON l.RefTable = 'ClientUser' AND l.RefID = cu.CUID
  WHERE c.DelStatus = 0 AND cu.DelStatus = 0 ORDER BY c.Company, cu.Department;
END //
DELIMITER ;
