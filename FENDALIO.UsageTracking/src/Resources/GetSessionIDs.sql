SELECT DISTINCT SessionId FROM ActivityLogs;
