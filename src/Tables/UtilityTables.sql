-- Schema of the utility database named by CEIDARS in STARTUP.INI: known pollutant codes, and
-- the replacements of obsolete ones.
CREATE TABLE POLLUTANT (POL INTEGER);
CREATE TABLE CONVERSIONS (POL INTEGER, REPLACEMENTPOLABBREV TEXT, REPLACEMENTID INTEGER);
