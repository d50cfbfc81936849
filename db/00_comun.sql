-- Comun a los procedimientos: el error de una sentencia que el procedimiento no conoce.
DELIMITER //
CREATE PROCEDURE prc_sentencia_desconocida(IN varProcedimiento VARCHAR(100), IN varSentencia VARCHAR(50))
BEGIN
    DECLARE varMensaje VARCHAR(200) DEFAULT CONCAT(varProcedimiento, ': sentencia desconocida ', IFNULL(varSentencia, 'NULL'));
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = varMensaje;
END //
DELIMITER ;
