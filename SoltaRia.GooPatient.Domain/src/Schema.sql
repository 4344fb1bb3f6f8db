-- GooPatient database schema (SQLite). GooPatientContext has a null initializer, so the
-- program runs this script once, when it makes the database file. Names are those the
-- model maps.
CREATE TABLE Profiles (
    ProfileId uniqueidentifier NOT NULL PRIMARY KEY,
    ProfileName nvarchar(50) NOT NULL,
    FullName nvarchar(100) NULL,
    Sex bit NULL,
    DOB datetime NULL,
    Race int NULL,
    BloodType int NULL,
    Rh bit NULL,
    Image blob NULL,
    Password text NULL,
    Salt text NULL,
    GridSplitterWidth float NOT NULL,
    IsNameSort bit NOT NULL
);
CREATE TABLE Conditions (
    ConditionId uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(100) NOT NULL,
    Start datetime NULL,
    "End" datetime NULL,
    ProfileId uniqueidentifier NOT NULL REFERENCES Profiles (ProfileId) ON DELETE CASCADE,
    Notes text NULL
);
CREATE TABLE Medications (
    MedicationId uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(100) NOT NULL,
    Dosage text NULL,
    Start datetime NULL,
    ProfileId uniqueidentifier NOT NULL REFERENCES Profiles (ProfileId) ON DELETE CASCADE,
    Notes text NULL
);
CREATE TABLE Procedures (
    ProcedureId uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(100) NOT NULL,
    Date datetime NULL,
    ProfileId uniqueidentifier NOT NULL REFERENCES Profiles (ProfileId) ON DELETE CASCADE,
    Notes text NULL
);
CREATE TABLE Immunizations (
    ImmunizationsId uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(100) NOT NULL,
    Date datetime NULL,
    ProfileId uniqueidentifier NOT NULL REFERENCES Profiles (ProfileId) ON DELETE CASCADE,
    Notes text NULL
);
CREATE TABLE Allergies (
    AllergieId uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(100) NOT NULL,
    Date datetime NULL,
    ProfileId uniqueidentifier NOT NULL REFERENCES Profiles (ProfileId) ON DELETE CASCADE,
    Notes text NULL
);
CREATE TABLE Insurances (
    InsuranceId uniqueidentifier NOT NULL PRIMARY KEY,
    Type nvarchar(100) NOT NULL,
    Company nvarchar(100) NULL,
    PolicyId text NULL,
    Phone nvarchar(50) NULL,
    ExpirationDate datetime NULL,
    ProfileId uniqueidentifier NOT NULL REFERENCES Profiles (ProfileId) ON DELETE CASCADE,
    Notes text NULL
);
CREATE TABLE Emergencys (
    EmergencyId uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(100) NOT NULL,
    Relation text NULL,
    Phone text NULL,
    ProfileId uniqueidentifier NOT NULL REFERENCES Profiles (ProfileId) ON DELETE CASCADE,
    Notes text NULL
);
CREATE TABLE Journals (
    JournalId uniqueidentifier NOT NULL PRIMARY KEY,
    Text text NULL,
    Start datetime NOT NULL,
    ProfileId uniqueidentifier NOT NULL REFERENCES Profiles (ProfileId) ON DELETE CASCADE
);
CREATE TABLE Tags (
    TagId uniqueidentifier NOT NULL PRIMARY KEY,
    Name nvarchar(50) NOT NULL,
    ProfileId uniqueidentifier NOT NULL,
    Category smallint NULL,
    Date datetime NULL
);
CREATE TABLE Files (
    FileId uniqueidentifier NOT NULL PRIMARY KEY,
    Path text NULL,
    Journal_JournalId uniqueidentifier NULL REFERENCES Journals (JournalId)
);
CREATE TABLE JournalTag (
    Journals_JournalId uniqueidentifier NOT NULL REFERENCES Journals (JournalId) ON DELETE CASCADE,
    Tags_TagId uniqueidentifier NOT NULL REFERENCES Tags (TagId) ON DELETE CASCADE,
    PRIMARY KEY (Journals_JournalId, Tags_TagId)
);
