-- prc_ptv_mantenimiento_complementario (clsProdComplementario): productos que complementan a otro
-- (ptv_producto_complementario); PRD_COMPLEMENTARIO es la descripcion del producto complementario.
-- Sentencias: SELECT_ACTIVOS, SELECT_TIPO (por estado), SELECT_POR_PRODUCTO (los de un producto, en todo estado),
-- SELECT_UNO, INSERT (devuelve el PCO_ID nuevo), UPDATE (estado; devuelve el PCO_ID).
DELIMITER //
CREATE PROCEDURE prc_ptv_mantenimiento_complementario(
    IN varSentencia VARCHAR(50),
    IN intID INT,
    IN intEmpID INT,
    IN intPrdID INT,
    IN intPrdIDComp INT,
    IN intEstado INT,
    IN varUsuarioCrea VARCHAR(50))
BEGIN
    CASE
    WHEN varSentencia IN ('SELECT_ACTIVOS', 'SELECT_TIPO', 'SELECT_POR_PRODUCTO', 'SELECT_UNO') THEN
        SELECT c.*, p.PRD_DESCRIPCION AS PRD_COMPLEMENTARIO
        FROM ptv_producto_complementario c JOIN ptv_producto p ON p.PRD_ID = c.PCO_PRD_ID_COMP
        WHERE c.PCO_EMP_ID = intEmpID
          AND CASE varSentencia WHEN 'SELECT_POR_PRODUCTO' THEN c.PRD_ID = intPrdID
                                WHEN 'SELECT_UNO' THEN c.PCO_ID = intID
                                ELSE c.PCO_ESTADO = intEstado END
        ORDER BY p.PRD_DESCRIPCION;
    WHEN varSentencia = 'INSERT' THEN
        INSERT INTO ptv_producto_complementario (PCO_EMP_ID, PRD_ID, PCO_PRD_ID_COMP, PCO_ESTADO, PCO_USUARIO_CREA, PCO_FECHA_CREA)
        VALUES (intEmpID, intPrdID, intPrdIDComp, intEstado, varUsuarioCrea, NOW());
        SELECT LAST_INSERT_ID() AS PCO_ID;
    WHEN varSentencia = 'UPDATE' THEN
        UPDATE ptv_producto_complementario
        SET PCO_ESTADO = intEstado, PCO_USUARIO_MODIFICA = varUsuarioCrea, PCO_FECHA_MODIFICA = NOW()
        WHERE PCO_EMP_ID = intEmpID AND PCO_ID = intID;
        SELECT intID AS PCO_ID;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_mantenimiento_complementario', varSentencia);
    END CASE;
END //
DELIMITER ;
