-- LogClass.IsUserAuthenticated: the live login matching user id and password (case-sensitive),
-- with its user type and mode and the employee or department it belongs to; no row otherwise.
DROP PROCEDURE IF EXISTS sp_To_login;
DELIMITER //
CREATE PROCEDURE sp_To_login(IN userId VARCHAR(50), IN pwd VARCHAR(100))
BEGIN
  SELECT l.LID, l.UserID, l.UType, ut.TypeName AS UserType, l.UMode, um.ModeName AS UserMode,
         l.RefTable, l.RefID, l.IPAddress,
         e.EID, e.EmpID, e.ECode, e.Initial, e.FName, e.LName, e.UploadRight, e.WorkStation,
         cu.CUID, cu.CID, c.Company, cu.ShortName, cu.Department
  FROM Login l
  LEFT JOIN UserType ut ON ut.UTID = l.UType
  LEFT JOIN UserMode um ON um.UMID = l.UMode
  LEFT JOIN Employee e ON l.RefTable = 'Employee' AND e.EID = l.RefID
  LEFT JOIN ClientUser cu ON l.RefTable = 'ClientUser' AND cu.CUID = l.RefID
  LEFT JOIN Client c ON c.CID = cu.CID
  WHERE l.UserID = userId AND l.Pwd = CONVERT(pwd USING utf8mb4) COLLATE utf8mb4_bin
    AND l.DelStatus = 0 AND COALESCE(e.DelStatus, 0) = 0 AND COALESCE(cu.DelStatus, 0) = 0
    AND COALESCE(c.DelStatus, 0) = 0;
END //
DELIMITER ;
