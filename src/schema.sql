CREATE TABLE Options (OptionKey VARCHAR(50), OptionValue VARCHAR(255));
CREATE TABLE Departments (DepartmentID INT, DepartmentName VARCHAR(100));
CREATE TABLE Images (DocID INT, RelativePath VARCHAR(255), FileName VARCHAR(255), PageNumber INT);
