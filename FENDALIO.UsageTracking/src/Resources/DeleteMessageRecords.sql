DELETE FROM Messages WHERE MessageTime < @DeleteTime;
