-- Employees (CreateUser). EId/Eid = Employee.EID; @lid/@UpdateUid = Login.LID of the user acting.

-- insertCreateUser condition 1: a new employee and its login (user type @Utype, starting mode
-- = the user type for MT/QA/Sup); @cuid > 0 also assigns the employee to that department.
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
END //
DELIMITER ;
