-- Stand-in for SQL Server's built-in functions and operators that the project's T-SQL uses, in PostgreSQL's public schema.
CREATE OR REPLACE FUNCTION LEN(s text) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT length(rtrim(s))';
CREATE OR REPLACE FUNCTION GETDATE() RETURNS timestamp LANGUAGE sql AS 'SELECT localtimestamp';
CREATE OR REPLACE FUNCTION ISNULL(v anyelement, d anyelement) RETURNS anyelement LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE(v, d)';
CREATE OR REPLACE FUNCTION text_concat(a text, b text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT a || b';
DO $$ BEGIN
  CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = text_concat);
EXCEPTION WHEN duplicate_function THEN NULL;
END $$;
