ALTER TABLE ActivityLogs ADD COLUMN AdditionalMetrics TEXT;
ALTER TABLE ActivityLogsToUpload ADD COLUMN AdditionalMetrics TEXT;
