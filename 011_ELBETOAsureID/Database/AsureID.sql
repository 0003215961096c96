-- The AsureID application (native) database on MariaDB / MySQL.
-- Tables and columns as AppData.DA reads and writes them; template card tables are created
-- at run time by the MySQL data provider. Safe to run again: nothing is dropped.

CREATE TABLE IF NOT EXISTS `Config` (
  `ConfigName` VARCHAR(100) NOT NULL PRIMARY KEY,
  `ConfigValue` LONGTEXT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `ActivityLog` (
  `ActivityLogID` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `TemplateName` VARCHAR(255) NULL,
  `TableName` VARCHAR(255) NULL,
  `RecordID` BIGINT NULL,
  `KeyName` VARCHAR(255) NULL,
  `KeyValue` VARCHAR(255) NULL,
  `ActivityDateTime` DATETIME NULL,
  `ActivityBy` VARCHAR(100) NULL,
  `ActivityCode` BIGINT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `Template` (
  `TemplateID` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NOT NULL UNIQUE,
  `Design` LONGBLOB NULL,
  `Layout` LONGBLOB NULL,
  `GridLayout` LONGBLOB NULL,
  `CardTechnology` BIGINT NULL,
  `CardSize` BIGINT NULL,
  `CardSide` BIGINT NULL,
  `CardOrientation` BIGINT NULL,
  `DataViewID` BIGINT NULL,
  `CreateBy` VARCHAR(100) NULL,
  `CreateDateTime` DATETIME NULL,
  `ModifyBy` VARCHAR(100) NULL,
  `ModifyDateTime` DATETIME NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Users and groups share this table; a group is a row with IsGroup set.
CREATE TABLE IF NOT EXISTS `User` (
  `UserID` VARCHAR(100) NOT NULL PRIMARY KEY,
  `Name` VARCHAR(255) NULL,
  `Password` VARCHAR(255) NULL,
  `IsGroup` BOOL NULL DEFAULT 0,
  `GroupID` VARCHAR(100) NULL,
  `UseWindowsAuthentication` BOOL NULL DEFAULT 0,
  `CardDesignAuth` BOOL NULL DEFAULT 0,
  `CardPrintingAuth` BOOL NULL DEFAULT 0,
  `LaserAuth` BOOL NULL DEFAULT 0,
  `ProgramOptionsAuth` BOOL NULL DEFAULT 0,
  `ReportsAuth` BOOL NULL DEFAULT 0,
  `UserConfigAuth` BOOL NULL DEFAULT 0,
  `DataEntryAuthLevel` BIGINT NULL DEFAULT 0,
  `iClassSeAuthLevel` BIGINT NULL DEFAULT 0,
  `TemplateID` LONGTEXT NULL,
  `TemplateGroup` VARCHAR(255) NULL,
  `WorkOrderID` LONGTEXT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `DataView` (
  `DataViewID` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `DataViewName` VARCHAR(255) NOT NULL UNIQUE,
  `Design` LONGBLOB NULL,
  `Layout` LONGBLOB NULL,
  `GridLayout` LONGBLOB NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `Printer` (
  `PrinterID` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NOT NULL,
  `EjectCmd` BLOB NULL,
  `PrintFeedCmd` BLOB NULL,
  `ContactFeedCmd` BLOB NULL,
  `ContactlessFeedCmd` BLOB NULL,
  `MifareFeedCmd` BLOB NULL,
  `ProxFeedCmd` BLOB NULL,
  `MagTrack1StartCmd` VARCHAR(255) NULL,
  `MagTrack1EndCmd` VARCHAR(255) NULL,
  `MagTrack2StartCmd` VARCHAR(255) NULL,
  `MagTrack2EndCmd` VARCHAR(255) NULL,
  `MagTrack3StartCmd` VARCHAR(255) NULL,
  `MagTrack3EndCmd` VARCHAR(255) NULL,
  `MagTildaOnBack` BOOL NULL DEFAULT 0,
  `EncodeAsync` BOOL NULL DEFAULT 0,
  `EncodeDelay` BIGINT NULL DEFAULT 0,
  `LaserSupport` BIGINT NULL DEFAULT 0,
  `KpanelSupport` BOOL NULL DEFAULT 0
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `PrinterKeyWord` (
  `PrinterKeyWordID` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `PrinterID` BIGINT NOT NULL,
  `KeyWord` VARCHAR(255) NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `Report` (
  `ReportID` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NOT NULL,
  `ReportInfo` LONGTEXT NULL,
  `UserID` VARCHAR(100) NULL,
  `IsPublic` BOOL NULL DEFAULT 0
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `LaserTextPens` (
  `ID` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NOT NULL,
  `Power` DOUBLE NULL,
  `Speed` DOUBLE NULL,
  `Frequency` DOUBLE NULL,
  `BeamComp` DOUBLE NULL,
  `CharSpacing` DOUBLE NULL,
  `HatchDistance` DOUBLE NULL,
  `HatchStyle` BIGINT NULL,
  `PulseLength` BIGINT NULL,
  `FirstPulse` BIGINT NULL,
  `JumpSpeed` BIGINT NULL,
  `LoopCount` BIGINT NULL,
  `JumpDelay` BIGINT NULL,
  `MarkDelay` BIGINT NULL,
  `PolyDelay` BIGINT NULL,
  `LaserOnDelay` BIGINT NULL,
  `LaserOffDelay` BIGINT NULL,
  `MarkContour` BOOL NULL DEFAULT 0,
  `MarkHatch` BOOL NULL DEFAULT 0
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `LaserImagePens` (
  `ID` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NOT NULL,
  `Power` DOUBLE NULL,
  `Speed` DOUBLE NULL,
  `Frequency` DOUBLE NULL,
  `Brightness` DOUBLE NULL,
  `Intensity` DOUBLE NULL,
  `Ditherstep` DOUBLE NULL,
  `ImageMode` BIGINT NULL,
  `ScanDirection` BIGINT NULL,
  `PulseLength` BIGINT NULL,
  `FirstPulse` BIGINT NULL,
  `JumpSpeed` BIGINT NULL,
  `LoopCount` BIGINT NULL,
  `JumpDelay` BIGINT NULL,
  `MarkDelay` BIGINT NULL,
  `PolyDelay` BIGINT NULL,
  `LaserOnDelay` BIGINT NULL,
  `LaserOffDelay` BIGINT NULL,
  `PixelMapZone0` BIGINT NULL,
  `PixelMapZone1` BIGINT NULL,
  `PixelMapZone2` BIGINT NULL,
  `PixelMapZone3` BIGINT NULL,
  `PixelMapZone4` BIGINT NULL,
  `PixelMapZone5` BIGINT NULL,
  `Bidirectional` BOOL NULL DEFAULT 0,
  `InvertImage` BOOL NULL DEFAULT 0
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `SamAuthentication` (
  `SamAuthID` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `EngineID` VARCHAR(100) NULL,
  `Username` VARCHAR(100) NULL,
  `AuthKey` VARCHAR(255) NULL,
  `PrivacyKey` VARCHAR(255) NULL,
  `SecureChannelKey` VARCHAR(255) NULL,
  `Dirty` BOOL NULL DEFAULT 0
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `WorkOrders` (
  `WorkOrderID` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NOT NULL,
  `LastOpenedDate` DATETIME NULL,
  `WorkOrderData` LONGTEXT NULL,
  `GridLayout` LONGBLOB NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `CustomKey` (
  `CustomKeyID` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `EngineID` VARCHAR(100) NULL,
  `OID` VARCHAR(255) NULL,
  `Label` VARCHAR(255) NULL,
  `KeyLength` BIGINT NULL,
  `EncryptedKey` TEXT NULL,
  `KeyLoaded` BOOL NULL DEFAULT 0
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `KnownKey` (
  `KnownKeyID` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `EngineID` VARCHAR(100) NULL,
  `OID` VARCHAR(255) NULL,
  `Configuration` VARCHAR(255) NULL,
  `DisplayName` VARCHAR(255) NULL,
  `Value` TEXT NULL,
  `Type` VARCHAR(100) NULL,
  `KeyID` VARCHAR(255) NULL,
  `IsLoadedOnEncoder` BOOL NULL DEFAULT 0,
  `DeleteKeySnmpMessage` TEXT NULL,
  `CreateKeySnmpMessage` TEXT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `KeySetItem` (
  `KeySetItemID` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `EngineID` VARCHAR(100) NULL,
  `KeySetName` VARCHAR(255) NULL,
  `KeySetTypeName` VARCHAR(255) NULL,
  `KeyTypeValue` VARCHAR(255) NULL,
  `KeyOID` VARCHAR(255) NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `ReaderConfiguration` (
  `ReaderConfigID` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `ConfigName` VARCHAR(255) NOT NULL,
  `FullClassName` VARCHAR(255) NULL,
  `ConfigData` LONGTEXT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `EncoderConfiguration` (
  `EncoderConfigID` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `EngineID` VARCHAR(100) NULL,
  `Description` VARCHAR(255) NULL,
  `SnmpCreate` LONGTEXT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `Format` (
  `FormatID` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NOT NULL,
  `EncryptedBytes` LONGBLOB NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- The database version DA compares with the program's (Major.Minor.Build of the core
-- assembly, which the build leaves at 0.0.0.0); DatabaseUpdate raises it when they differ.
INSERT IGNORE INTO `Config` (`ConfigName`, `ConfigValue`) VALUES ('Version', '0.0.0');

-- The trial period LicenseTracker counts from the install date (days).
INSERT IGNORE INTO `Config` (`ConfigName`, `ConfigValue`) VALUES ('TrialDays', '30');
-- Record limits the main window reads after login; empty keeps the built-in limits.
INSERT IGNORE INTO `Config` (`ConfigName`, `ConfigValue`) VALUES ('MaxRecords', ''), ('MaxQueryRecords', '');
-- The date formats a Date field's Advanced data options offer (FieldDate.DateFormatTable); the
-- dialog reads DateFormat_0, DateFormat_1... and adds a new one under the next number.
INSERT IGNORE INTO `Config` (`ConfigName`, `ConfigValue`) VALUES ('DateFormat_0', 'dd/MM/yyyy'), ('DateFormat_1', 'MM/dd/yyyy'),
  ('DateFormat_2', 'yyyy/MM/dd'), ('DateFormat_3', 'MM/dd/yy'), ('DateFormat_4', 'dd/MM/yy'), ('DateFormat_5', 'yy/MM/dd'),
  ('DateFormat_6', 'h:mm:ss tt'), ('DateFormat_7', 'HH:mm:ss'), ('DateFormat_8', 'MM/dd/yyyy h:mm:ss tt'),
  ('DateFormat_9', 'dd/MM/yyyy HH:mm:ss'), ('DateFormat_10', 'yyyyMMMdd');

-- The first user the login needs: the administrator, every right, no password yet.
INSERT IGNORE INTO `User` (`UserID`, `Name`, `Password`, `IsGroup`, `CardDesignAuth`, `CardPrintingAuth`,
  `LaserAuth`, `ProgramOptionsAuth`, `ReportsAuth`, `UserConfigAuth`, `DataEntryAuthLevel`, `iClassSeAuthLevel`)
VALUES ('admin', 'Administrator', '', 0, 1, 1, 1, 1, 1, 1, 1, 1);

-- The user list report (052) shows who created and last changed each user.
ALTER TABLE `User` ADD COLUMN IF NOT EXISTS `CreateBy` VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS `CreateDateTime` DATETIME NULL,
  ADD COLUMN IF NOT EXISTS `ModifyBy` VARCHAR(100) NULL, ADD COLUMN IF NOT EXISTS `ModifyDateTime` DATETIME NULL;
