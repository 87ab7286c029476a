-- Sample candidates, as the portal's registration stores them: JS0001 can sign in, JS0002 is locked.
INSERT INTO JobMaster (ID) VALUES ('JS0001');
INSERT INTO JobLogin (ID, Password, Activated, Locked, PayableUser) VALUES ('JS0001', 'secret', 1, 0, 0);
INSERT INTO JobMaster (ID) VALUES ('JS0002');
INSERT INTO JobLogin (ID, Password, Activated, Locked, PayableUser) VALUES ('JS0002', 'secret', 1, 1, 0);
