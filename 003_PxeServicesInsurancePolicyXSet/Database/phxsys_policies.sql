-- The code lists of policy fields (Policies.GetCodeList): a line of business uses a code field (POLCodeNameID) under an
-- alias; a field's codes hold for one state (StateCd) or for all (NULL), and a code marked OverrideInd 'O' replaces the
-- sequence and description of the field's code with the same SISCode.
CREATE TABLE POLLOBCode (LOBCd varchar NOT NULL, POLCodeNameID int NOT NULL, Alias varchar NOT NULL);
CREATE TABLE POLCode (POLCodeNameID int NOT NULL, SISCode varchar NOT NULL, Seq int, Description varchar, OverrideInd varchar(1),
  StateCd varchar(2));
CREATE VIEW vPOL_POLLOBCode AS SELECT POLCodeNameID, LOBCd, Alias FROM POLLOBCode;
CREATE VIEW vPOL_AllCodeList AS SELECT POLCodeNameID, SISCode, Seq, Description, OverrideInd, StateCd FROM POLCode;
