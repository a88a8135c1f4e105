-- Stand-in database (see README): the tables DatabaseContext reads, in PostgreSQL.
-- psql variables: iid, mandant and version (the highest row of VersionInfo).
CREATE TABLE tiPARAMETER (Parameter varchar(50) PRIMARY KEY, ParmWert_Text varchar(200));
CREATE TABLE VersionInfo (Version bigint PRIMARY KEY, Description varchar(200));
CREATE TABLE tST_MANDANT (idMandantennummer int PRIMARY KEY);

INSERT INTO tiPARAMETER VALUES ('IID', :'iid'), ('Sprache', 'de');
INSERT INTO VersionInfo VALUES (:version - 20, 'initial'), (:version - 10, 'update'), (:version, 'current');
INSERT INTO tST_MANDANT VALUES (:mandant);
