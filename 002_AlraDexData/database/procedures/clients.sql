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
