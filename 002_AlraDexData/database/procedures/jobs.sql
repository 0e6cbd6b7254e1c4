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
