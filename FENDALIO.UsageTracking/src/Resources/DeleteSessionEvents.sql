DELETE FROM ActivityLogs WHERE SessionId = @SessionID;
