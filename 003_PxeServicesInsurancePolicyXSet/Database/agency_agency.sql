-- An agency's database: the entity each user works in, and the letter editor's templates, categories, input tags,
-- unique data fields and permissions (the Agency service).
CREATE TABLE AGYUserEntity (UserName varchar(20) PRIMARY KEY, EntityID int NOT NULL);

CREATE FUNCTION sAGY_SetUserEntity(UserName varchar, EntityID int) RETURNS void LANGUAGE sql AS $$
  INSERT INTO AGYUserEntity (UserName, EntityID) VALUES (UserName, EntityID)
  ON CONFLICT (UserName) DO UPDATE SET EntityID = EXCLUDED.EntityID $$;

CREATE TABLE LECategory (LECategoryID serial PRIMARY KEY, Category varchar NOT NULL);

-- A template's file is Templates\<EntityID as 000>\<Description><extension> in the agency's file store.
CREATE TABLE LETemplate (LETemplateID serial PRIMARY KEY, EntityID int NOT NULL, LECategoryID int, Description varchar NOT NULL,
  EmployeeID int, ActiveInd smallint DEFAULT 1, UpdatedTs timestamp DEFAULT localtimestamp);

-- Records an uploaded template: updates the template DocID, or adds the template when there is none.
CREATE FUNCTION sTM_ModifyTemplate(EntityID int, EmployeeID int, CategoryID int, FileName varchar, ActiveInd int, DocID int)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
  UPDATE LETemplate SET EntityID = sTM_ModifyTemplate.EntityID, EmployeeID = sTM_ModifyTemplate.EmployeeID, LECategoryID = CategoryID,
    Description = FileName, ActiveInd = sTM_ModifyTemplate.ActiveInd, UpdatedTs = localtimestamp
  WHERE LETemplateID = DocID;
  IF NOT FOUND THEN
    INSERT INTO LETemplate (EntityID, EmployeeID, LECategoryID, Description, ActiveInd)
    VALUES (sTM_ModifyTemplate.EntityID, sTM_ModifyTemplate.EmployeeID, CategoryID, FileName, sTM_ModifyTemplate.ActiveInd);
  END IF;
END $$;

-- The agency's own tags for input fields (PHXSYS.LEInputTag holds the system's).
CREATE TABLE LEInputTag (InputTagID serial PRIMARY KEY, EntityID int, InputTag varchar NOT NULL);

CREATE FUNCTION sLE_InputTags_Insert(entityID int, fieldTag varchar) RETURNS void LANGUAGE sql AS $$
  INSERT INTO LEInputTag (EntityID, InputTag) VALUES (entityID, fieldTag) $$;

-- The fields of an entity's own data about its profiles, by profile class and group.
CREATE TABLE UniqueDataField (UniqueDataFieldID smallint PRIMARY KEY, EntityID int NOT NULL, ProfileClassID int NOT NULL,
  GroupName varchar NOT NULL, FieldName varchar NOT NULL);

CREATE FUNCTION sLE_GetUniqueDataFields(EntityID int)
RETURNS TABLE (ProfileClass varchar, GroupName varchar, FieldName varchar, UniqueDataFieldID smallint) LANGUAGE plpgsql AS $$
BEGIN
  RETURN QUERY SELECT PC.ClassName, U.GroupName, U.FieldName, U.UniqueDataFieldID FROM UniqueDataField U
    INNER JOIN ProfileClass PC ON PC.ProfileClassID = U.ProfileClassID
    WHERE U.EntityID = sLE_GetUniqueDataFields.EntityID ORDER BY PC.ClassName, U.GroupName, U.FieldName;
END $$;

-- Which kinds of letter-editor upload (add, edit ...) an employee may do in an entity.
CREATE TABLE LEPermission (EntityID int NOT NULL, EmployeeID int NOT NULL, UploadType int NOT NULL);
