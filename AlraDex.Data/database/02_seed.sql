-- Rows the lookups and the first sign-in need. Ids are fixed: procedures and tests may rely on them.

-- UserType: 1 Admin, 2 MT, 3 QA, 4 Sup, 5 Client (a department's login).
INSERT INTO UserType (UTID, TypeName) VALUES
  (1, 'Admin'), (2, 'MT'), (3, 'QA'), (4, 'Sup'), (5, 'Client');

-- UserMode: same id as the user type of the same name (2 MT, 3 QA, 4 Sup).
INSERT INTO UserMode (UMID, ModeName) VALUES
  (2, 'MT'), (3, 'QA'), (4, 'Sup');

INSERT INTO WorkStation (WSID, WSName) VALUES
  (1, 'Office'), (2, 'Home');

-- JobStatus: imported jobs start at 3 (the importers send @delstatus = 3). Processing = waiting + 1.
INSERT INTO JobStatus (JSID, StatusName) VALUES
  (1, 'Deleted'), (2, 'Completed'), (3, 'Waiting'), (4, 'Assigned'), (5, 'MT Processing'),
  (6, 'QA Waiting'), (7, 'QA Processing'), (8, 'Sup Waiting'), (9, 'Sup Processing');

-- The administrator: employee 1 with login 1 (user id admin, password admin).
INSERT INTO Employee (EID, EmpID, ECode, Initial, FName, LName, Desig, WorkStation, UploadRight)
  VALUES (1, 'ADMIN', 'ADMIN', 'ADM', 'Administrator', '', 'Administrator', 1, 1);
INSERT INTO Login (LID, UserID, Pwd, UType, UMode, RefTable, RefID, IPAddress)
  VALUES (1, 'admin', 'admin', 1, NULL, 'Employee', 1, '127.0.0.1');
