-- The system database PHXSYS: the letter editor's merge fields by template and category type, and the system's tags
-- for input fields, which every agency's letter templates use.
CREATE TABLE LEFieldTags (LEFieldTagID serial PRIMARY KEY, TemplateType varchar NOT NULL, CategoryType varchar NOT NULL,
  MergeFieldDisplay varchar NOT NULL, InternalTagDescription varchar NOT NULL);
CREATE TABLE LEInputTag (LEInputTagID serial PRIMARY KEY, InputTag varchar NOT NULL);
