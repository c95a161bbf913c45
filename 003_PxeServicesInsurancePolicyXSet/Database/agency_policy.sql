-- Lines of business and the XSET tables each loads (PolicyLoader.GetTableList): the tables a line's name points to,
-- and the common tables that every line loads.
CREATE TABLE PolLOB (LOBCode varchar PRIMARY KEY, Description varchar, BaseLOB varchar);
CREATE TABLE PolicyLOBTable (LOBCd varchar NOT NULL, TableName varchar NOT NULL, RowType varchar NOT NULL, TableType varchar NOT NULL, LoaderType varchar NOT NULL);
CREATE TABLE XSETHeader (XSETHeaderID serial PRIMARY KEY, LOB varchar, CompanyID varchar, ControllingStateCd varchar, LOBType varchar, LastXSETID int);
CREATE TABLE PolTracking (PolTrackingID serial PRIMARY KEY, PolicyID int, XsetHeaderID int);
CREATE TABLE CompanyNAIC (CompanyNAICID serial PRIMARY KEY, ProfileID int, NAICCode varchar);
CREATE TABLE Policy (PolicyID serial PRIMARY KEY, CompanyNAICID int);
-- A client's (or, as a submission, a prospect's) policy: its number, line, term, premium, people and state.
ALTER TABLE Policy ADD COLUMN IF NOT EXISTS ProfileID int, ADD COLUMN IF NOT EXISTS PolicyNo varchar, ADD COLUMN IF NOT EXISTS Status varchar,
  ADD COLUMN IF NOT EXISTS LOBCode varchar, ADD COLUMN IF NOT EXISTS EffDt timestamp, ADD COLUMN IF NOT EXISTS ExpDt timestamp,
  ADD COLUMN IF NOT EXISTS Premium numeric, ADD COLUMN IF NOT EXISTS Producer_EmployeeID int, ADD COLUMN IF NOT EXISTS CSR_EmployeeID int,
  ADD COLUMN IF NOT EXISTS ActivityStatus varchar, ADD COLUMN IF NOT EXISTS TrnTS timestamp;

INSERT INTO PolLOB (LOBCode, Description) VALUES
  ('AUTOB', 'Business Auto'),
  ('AUTOP', 'Personal Auto'),
  ('HOME', 'Homeowners'),
  ('DFIRE', 'Dwelling Fire'),
  ('BOP', 'Businessowners'),
  ('CPKGE', 'Commercial Package'),
  ('WORK', 'Workers Compensation'),
  ('UMBRC', 'Commercial Umbrella'),
  ('UMBRP', 'Personal Umbrella'),
  ('CRIME', 'Crime'),
  ('BOAT', 'Watercraft'),
  ('INMRC', 'Inland Marine'),
  ('CGL', 'General Liability');

CREATE TEMPORARY TABLE LOBStem (LOBCd varchar, Stem varchar);
INSERT INTO LOBStem (Stem) VALUES
  ('APTGeneral'), ('APTR'), ('AccountingLine'), ('AdditionalInterest'), ('AdditionalInterests'), ('Address'), ('AlarmSecurity'), ('Attachment'),
  ('Binder'), ('Calculation'), ('CancelNonRenewInfo'), ('Carrier'), ('CertLoss'), ('CertPolicyInfo'), ('CertSpecial'), ('CertVehicleInfo'),
  ('Certificate'), ('ClaimAdmin'), ('ClaimOccurance'), ('ClaimPartyInfo'), ('ClaimPaymentDetail'), ('ClaimPayment'), ('Communication'), ('CompanyUnique'),
  ('Construction'), ('Coverage'), ('Coverages'), ('CreditOrSurcharge'), ('Deductible'), ('Form'), ('Forms'), ('Generic_XSET'),
  ('IdRef'), ('IncludeExcludeState'), ('Insured'), ('Limit'), ('Location'), ('Locations'), ('Loss'), ('LossPayment'),
  ('MedicalInfo'), ('NameID'), ('NameInfo'), ('NameInfos'), ('Option'), ('OtherOrPriorPolicy'), ('PackageInfo'), ('PaymentOption'),
  ('PolicyInfo'), ('Producer'), ('PropertyDamageInfo'), ('PropertyLossInfo'), ('PropertyLoss'), ('QuestionAnswer'), ('QuestionAnswers'), ('RealEstate'),
  ('RefusalInfo'), ('Remarks'), ('SharedPolicyInfo'), ('StateCoverageInfo'), ('StateSupplementInfo'), ('TaxIdentity'), ('TestResult'), ('TexasAdditionalInsured'),
  ('Treatment');
INSERT INTO LOBStem (LOBCd, Stem) SELECT 'AUTOB', Stem FROM (VALUES
  ('AUTOBFiling'), ('AUTOBSupplRating'), ('BaseTerminalDriver'), ('BaseTerminal'), ('CommlAutoAdditionalClassInfo'), ('CommlAutoDriveOtherCarInfo'), ('CommlAutoHiredInfo'), ('CommlAutoNonOwnedInfo'),
  ('CommlAutoPolicyInfo'), ('CommlDriverInfo'), ('CommlHiredBorrowed'), ('CommlVehSupplement'), ('CommlVehicleFiling'), ('CommlVehicleFleet'), ('CommlVehicle'), ('CoveredAuto'),
  ('CoveredAutoSymbol'), ('FinancialResponsibility'), ('NonOwnedInfo'), ('OwnedVehicle')) S (Stem);
INSERT INTO LOBStem (LOBCd, Stem) SELECT 'AUTOP', Stem FROM (VALUES
  ('AccidentViolation'), ('AutoLossInfo'), ('AutoLossNotice'), ('CreditScore'), ('CreditScoreReason'), ('DriverInfo'), ('DriverRestriction'), ('DriverVehicle'),
  ('LicenseInfo'), ('MVReport'), ('MassDriver'), ('MassPolicyInfo'), ('PersDriverInfo'), ('RecVehicleInfo'), ('VehicleInfo'), ('YoungDriver')) S (Stem);
INSERT INTO LOBStem (LOBCd, Stem) SELECT 'HOME', Stem FROM (VALUES
  ('BOECKHSquareFoot'), ('BOECKHSupplement'), ('DwellInspectionValuation'), ('Dwell'), ('DwellStateSupplement'), ('DwellValuationItem'), ('ExteriorInteriorInfo'), ('FireGarageInfo'),
  ('FloorInfo'), ('HomeRatingCredit'), ('InspectionSupplement'), ('MarshallSwift'), ('MarshallSwiftSection'), ('MobileHome'), ('PorchInfo'), ('ReplCostAdditionalItems'),
  ('Residence'), ('RoofingMaterial'), ('RoomStructureInfo'), ('SubStructureInfo'), ('SwimmingPool'), ('ThreeWallAddition')) S (Stem);
INSERT INTO LOBStem (LOBCd, Stem) SELECT 'DFIRE', Stem FROM (VALUES
  ('BldgArea'), ('BldgExposures'), ('BldgImprovements'), ('BldgOccupancy'), ('BldgProtection'), ('BldgStories'), ('BldgValue'), ('BMObject'),
  ('BMOccupancyRate'), ('BOECKHHighValue'), ('BOECKHSqFootSupplement')) S (Stem);
INSERT INTO LOBStem (LOBCd, Stem) SELECT 'BOP', Stem FROM (VALUES
  ('BOPLocationInfo')) S (Stem);
INSERT INTO LOBStem (LOBCd, Stem) SELECT 'CPKGE', Stem FROM (VALUES
  ('CommlAccountsInfo'), ('CommlCovInfo'), ('CommlCoverageSupplement'), ('CommlPackageInfo'), ('CommlParentOrSubsidiary'), ('CommlPolicyInfo'), ('CommlPolicySupplement'), ('CommlPropSpecificRating'),
  ('CommlPropertyInfo'), ('CommlPropertyOption'), ('CommlPropertyOtherIns'), ('CommlRateState'), ('CommlScheduleItem'), ('CommlSubLocation'), ('MonthlyLeaseholdInterestInfo'), ('StatementValues'),
  ('SubLocation'), ('ValueReporting')) S (Stem);
INSERT INTO LOBStem (LOBCd, Stem) SELECT 'WORK', Stem FROM (VALUES
  ('EmployeeBenefitPlanInfo'), ('EmployeeCategory'), ('EmployeeClassification'), ('EmployeeInfo'), ('EmploymentInfo'), ('WorkCompAssignedRisk'), ('WorkCompIndividuals'), ('WorkCompLocInfo'),
  ('WorkCompLoss'), ('WorkCompLossOrPriorPolicy'), ('WorkCompRateClass'), ('WorkCompRateState'), ('WorkCompUniqueElement')) S (Stem);
INSERT INTO LOBStem (LOBCd, Stem) SELECT 'UMBRC', Stem FROM (VALUES
  ('CommlUmbrellaWatercraft'), ('ExcessAddExposureCoverage'), ('ExcessAdditionalExposure'), ('ExcessLocationInfo'), ('ExcessUnderlyingInfo'), ('SCAPCoverage'), ('SCAPLocationInfo'), ('SCAPUnderlyingInfo'),
  ('UmbrPriPolicyInfo'), ('UnderlyingExposure')) S (Stem);
INSERT INTO LOBStem (LOBCd, Stem) SELECT 'UMBRP', Stem FROM (VALUES
  ('PersUmbrella')) S (Stem);
INSERT INTO LOBStem (LOBCd, Stem) SELECT 'CRIME', Stem FROM (VALUES
  ('CrimeControlInfo'), ('CrimeInfo'), ('CrimeMessenger'), ('CrimeMoneySecurities'), ('CrimeUnitAtRisk'), ('SafeVaultCharacteristics'), ('SafeVaultConstruction'), ('SafeVaultDoorChest')) S (Stem);
INSERT INTO LOBStem (LOBCd, Stem) SELECT 'BOAT', Stem FROM (VALUES
  ('WaterCraft'), ('WatercraftEquipment')) S (Stem);
INSERT INTO LOBStem (LOBCd, Stem) SELECT 'INMRC', Stem FROM (VALUES
  ('AllLocUnitAtRisk'), ('EquipmentGroupCoverage'), ('EquipmentStorage'), ('ItemDefinition'), ('MarineUnitAtRisk'), ('PropertySchedule'), ('PropertyScheduleModifications'), ('PropertyScheduleQualifier'),
  ('PropertyScheduleRating'), ('SalesReceiptAppraisal'), ('UnscheduledEquipment')) S (Stem);
INSERT INTO LOBStem (LOBCd, Stem) SELECT 'CGL', Stem FROM (VALUES
  ('CareCustodyControlInfo'), ('ClaimsMadeInfo'), ('ContractorsUWQuestions'), ('GeneralLiabilityClassification'), ('GlassSignInfo'), ('GlassSignSchedule'), ('LiabilityInfo'), ('LiabilityLossInfo'),
  ('LiabilityStateRating'), ('LiabilityTypeInfo'), ('ProductCompletedOpsInfo'), ('ProductCompletedOpsUW')) S (Stem);
INSERT INTO PolicyLOBTable (LOBCd, TableName, RowType, TableType, LoaderType)
SELECT L.LOBCode, 'XSET' || S.Stem, 'PxeServices.Insurance.Policy.XSet.' || S.Stem || 'Row',
  'PxeServices.Insurance.Policy.XSet.XSetTable`1[PxeServices.Insurance.Policy.XSet.' || S.Stem || 'Row]',
  'PxeServices.Insurance.Policy.XSet.' || S.Stem || 'Loader'
FROM LOBStem S INNER JOIN PolLOB L ON L.LOBCode = COALESCE(S.LOBCd, L.LOBCode);
DROP TABLE LOBStem;

-- Each version's term and premium (sSearch_PolicySimple, in agency_policies.sql, which runs before this file).
ALTER TABLE PolTracking ADD COLUMN IF NOT EXISTS EffDt timestamp, ADD COLUMN IF NOT EXISTS ExpDt timestamp,
  ADD COLUMN IF NOT EXISTS PremiumAmt numeric;
