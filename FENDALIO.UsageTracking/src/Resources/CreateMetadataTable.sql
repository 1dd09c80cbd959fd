CREATE TABLE Metadata (
    Name TEXT PRIMARY KEY,
    Value TEXT
);
