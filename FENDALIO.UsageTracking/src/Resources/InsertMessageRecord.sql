INSERT INTO Messages (MessageTime, Message) VALUES (@MessageTime, @Message);
