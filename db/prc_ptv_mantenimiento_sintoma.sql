-- prc_ptv_mantenimiento_sintoma (clsSintoma): sintomas de la empresa y sus productos (ptv_producto_sintoma).
-- Sentencias: SELECT_ACTIVOS, SELECT_TIPO (por estado), SELECT_TODOS (por codigo), SELECT_DESC (activos, por descripcion),
-- SELECT_DESC_MAN (todos, por descripcion), SELECT_PARAM, SELECT_UN_COMBO, SELECT_UNO, INSERT (funInsertMan: devuelve el
-- SIN_ID nuevo), UPDATE (funUpdateMan: actualiza el sintoma intID y devuelve su id),
-- INSERT_PROD_SIN (devuelve el SIP_ID nuevo), UPDATE_PROD_SIN (devuelve el SIP_ID), SELECT_UN_PROD_SIN (un enlace),
-- SELECT_ALL_PROD_SIN (los sintomas de un producto; SIN_ESTADO es el estado del enlace).
DELIMITER //
CREATE PROCEDURE prc_ptv_mantenimiento_sintoma(
    IN varSentencia VARCHAR(50),
    IN intID INT,
    IN intEmpID INT,
    IN intSipID INT,
    IN intPrdID INT,
    IN varCodigo VARCHAR(50),
    IN varDescripcion VARCHAR(200),
    IN intEstado INT,
    IN varUsuarioCrea VARCHAR(50))
BEGIN
    CASE
    WHEN varSentencia = 'SELECT_ACTIVOS' THEN
        SELECT * FROM ptv_sintoma WHERE SIN_EMP_ID = intEmpID AND SIN_ESTADO = intEstado ORDER BY SIN_DESCRIPCION;
    WHEN varSentencia = 'SELECT_TIPO' THEN
        SELECT SIN_ID, SIN_DESCRIPCION FROM ptv_sintoma WHERE SIN_EMP_ID = intEmpID AND SIN_ESTADO = intEstado ORDER BY SIN_DESCRIPCION;
    WHEN varSentencia = 'SELECT_TODOS' THEN
        SELECT * FROM ptv_sintoma
        WHERE SIN_EMP_ID = intEmpID AND IFNULL(SIN_CODIGO, '') LIKE CONCAT('%', IFNULL(varCodigo, ''), '%')
        ORDER BY SIN_DESCRIPCION;
    WHEN varSentencia = 'SELECT_DESC' THEN
        SELECT SIN_ID, SIN_DESCRIPCION FROM ptv_sintoma
        WHERE SIN_EMP_ID = intEmpID AND SIN_ESTADO = 1 AND IFNULL(SIN_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
        ORDER BY SIN_DESCRIPCION;
    WHEN varSentencia = 'SELECT_DESC_MAN' THEN
        SELECT * FROM ptv_sintoma
        WHERE SIN_EMP_ID = intEmpID AND IFNULL(SIN_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
        ORDER BY SIN_DESCRIPCION;
    WHEN varSentencia = 'SELECT_PARAM' THEN
        SELECT * FROM ptv_sintoma
        WHERE SIN_EMP_ID = intEmpID AND SIN_ESTADO = intEstado
          AND IFNULL(SIN_CODIGO, '') LIKE CONCAT('%', IFNULL(varCodigo, ''), '%')
          AND IFNULL(SIN_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
        ORDER BY SIN_DESCRIPCION;
    WHEN varSentencia = 'SELECT_UN_COMBO' THEN
        SELECT SIN_ID, SIN_DESCRIPCION FROM ptv_sintoma WHERE SIN_EMP_ID = intEmpID AND SIN_ID = intID;
    WHEN varSentencia = 'SELECT_UNO' THEN
        SELECT * FROM ptv_sintoma WHERE SIN_EMP_ID = intEmpID AND SIN_ID = intID;
    WHEN varSentencia = 'INSERT' THEN
        INSERT INTO ptv_sintoma (SIN_EMP_ID, SIN_CODIGO, SIN_DESCRIPCION, SIN_ESTADO, SIN_USUARIO_CREA, SIN_FECHA_CREA)
        VALUES (intEmpID, varCodigo, varDescripcion, intEstado, varUsuarioCrea, NOW());
        SELECT LAST_INSERT_ID() AS SIN_ID;
    WHEN varSentencia = 'UPDATE' THEN
        UPDATE ptv_sintoma
        SET SIN_CODIGO = varCodigo, SIN_DESCRIPCION = varDescripcion, SIN_ESTADO = intEstado,
            SIN_USUARIO_MODIFICA = varUsuarioCrea, SIN_FECHA_MODIFICA = NOW()
        WHERE SIN_EMP_ID = intEmpID AND SIN_ID = intID;
        SELECT intID AS SIN_ID;
    WHEN varSentencia IN ('SELECT_UN_PROD_SIN', 'SELECT_ALL_PROD_SIN') THEN
        SELECT s.SIN_ID, p.SIP_ID, p.PRD_ID, s.SIN_DESCRIPCION, p.SIP_ESTADO AS SIN_ESTADO
        FROM ptv_producto_sintoma p JOIN ptv_sintoma s ON s.SIN_ID = p.SIN_ID
        WHERE p.SIP_EMP_ID = intEmpID
          AND IF(varSentencia = 'SELECT_UN_PROD_SIN', p.SIP_ID = intSipID, p.PRD_ID = intPrdID)
        ORDER BY s.SIN_DESCRIPCION;
    WHEN varSentencia = 'INSERT_PROD_SIN' THEN
        INSERT INTO ptv_producto_sintoma (SIP_EMP_ID, PRD_ID, SIN_ID, SIP_ESTADO, SIP_USUARIO_CREA, SIP_FECHA_CREA)
        VALUES (intEmpID, intPrdID, intID, intEstado, varUsuarioCrea, NOW());
        SELECT LAST_INSERT_ID() AS SIP_ID;
    WHEN varSentencia = 'UPDATE_PROD_SIN' THEN
        UPDATE ptv_producto_sintoma
        SET PRD_ID = intPrdID, SIN_ID = intID, SIP_ESTADO = intEstado, SIP_USUARIO_MODIFICA = varUsuarioCrea, SIP_FECHA_MODIFICA = NOW()
        WHERE SIP_EMP_ID = intEmpID AND SIP_ID = intSipID;
        SELECT intSipID AS SIP_ID;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_mantenimiento_sintoma', varSentencia);
    END CASE;
END //
DELIMITER ;
