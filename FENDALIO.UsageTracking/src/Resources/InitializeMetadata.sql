INSERT INTO Metadata (Name, Value) VALUES ('SchemaVersion', '1');
INSERT INTO Metadata (Name, Value) VALUES ('Created', CURRENT_TIMESTAMP);
