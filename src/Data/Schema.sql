-- The events database that this computer's file events are recorded in.
CREATE TABLE UserSids (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    SID TEXT NOT NULL UNIQUE,
    Name TEXT
);

CREATE TABLE FileEvents (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    UserSidId INTEGER NOT NULL REFERENCES UserSids (Id),
    FileName TEXT,
    RenamedFileName TEXT,
    ProcessName TEXT,
    Operation TEXT,
    DeniedByFileSystem INTEGER NOT NULL DEFAULT 0,
    EventSourceComputer TEXT,
    Time DATETIME NOT NULL
);

CREATE TABLE Alerts (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    FileEventId INTEGER NOT NULL REFERENCES FileEvents (Id)
);
