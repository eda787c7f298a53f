-- Tables of the ReaderUtils stand-in (stubs/ReaderUtils.cs); load after sql/schema.sql.
CREATE TABLE IF NOT EXISTS agent_status (
  module VARCHAR(64) NOT NULL PRIMARY KEY,
  ok TINYINT(1) NOT NULL,
  message VARCHAR(255) NOT NULL,
  intervalMinutes INT NOT NULL,
  updated DATETIME NOT NULL
) ENGINE=InnoDB;

CREATE TABLE IF NOT EXISTS data_source (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(100) NOT NULL,
  provider VARCHAR(100) NOT NULL,
  type VARCHAR(20) NOT NULL,
  url VARCHAR(255) NOT NULL,
  description VARCHAR(255) NULL
) ENGINE=InnoDB;
