-- prc_ptv_mantenimiento_marca (clsMarca): marcas de la empresa.
-- Sentencias: SELECT_ACTIVOS, SELECT_TIPO (por estado), SELECT_TODOS (por codigo), SELECT_DESC y SELECT_SMP
-- (activas, por descripcion), SELECT_DESC_MAN (todas, por descripcion), SELECT_PARAM, SELECT_UN_COMBO,
-- SELECT_UNO, INSERT (devuelve el MAR_ID nuevo), UPDATE (devuelve el MAR_ID).
DELIMITER //
CREATE PROCEDURE prc_ptv_mantenimiento_marca(
    IN varSentencia VARCHAR(50),
    IN intID INT,
    IN intEmpID INT,
    IN varCodigo VARCHAR(50),
    IN varDescripcion VARCHAR(200),
    IN varSigla VARCHAR(20),
    IN intEstado INT,
    IN varUsuarioCrea VARCHAR(50),
    IN intDias INT,
    IN varCodigoSap VARCHAR(50))
BEGIN
    CASE
    WHEN varSentencia = 'SELECT_ACTIVOS' THEN
        SELECT * FROM ptv_marca WHERE MAR_EMP_ID = intEmpID AND MAR_ESTADO = intEstado ORDER BY MAR_DESCRIPCION;
    WHEN varSentencia = 'SELECT_TIPO' THEN
        SELECT MAR_ID, MAR_DESCRIPCION FROM ptv_marca WHERE MAR_EMP_ID = intEmpID AND MAR_ESTADO = intEstado ORDER BY MAR_DESCRIPCION;
    WHEN varSentencia = 'SELECT_TODOS' THEN
        SELECT * FROM ptv_marca
        WHERE MAR_EMP_ID = intEmpID AND IFNULL(MAR_CODIGO, '') LIKE CONCAT('%', IFNULL(varCodigo, ''), '%')
        ORDER BY MAR_DESCRIPCION;
    WHEN varSentencia IN ('SELECT_DESC', 'SELECT_SMP') THEN
        SELECT MAR_ID, MAR_DESCRIPCION FROM ptv_marca
        WHERE MAR_EMP_ID = intEmpID AND MAR_ESTADO = 1 AND MAR_DESCRIPCION LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
        ORDER BY MAR_DESCRIPCION;
    WHEN varSentencia = 'SELECT_DESC_MAN' THEN
        SELECT * FROM ptv_marca
        WHERE MAR_EMP_ID = intEmpID AND MAR_DESCRIPCION LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
        ORDER BY MAR_DESCRIPCION;
    WHEN varSentencia = 'SELECT_PARAM' THEN
        SELECT * FROM ptv_marca
        WHERE MAR_EMP_ID = intEmpID AND MAR_ESTADO = intEstado
          AND IFNULL(MAR_CODIGO, '') LIKE CONCAT('%', IFNULL(varCodigo, ''), '%')
          AND IFNULL(MAR_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
          AND IFNULL(MAR_SIGLA, '') LIKE CONCAT('%', IFNULL(varSigla, ''), '%')
        ORDER BY MAR_DESCRIPCION;
    WHEN varSentencia = 'SELECT_UN_COMBO' THEN
        SELECT MAR_ID, MAR_DESCRIPCION FROM ptv_marca WHERE MAR_EMP_ID = intEmpID AND MAR_ID = intID;
    WHEN varSentencia = 'SELECT_UNO' THEN
        SELECT * FROM ptv_marca WHERE MAR_EMP_ID = intEmpID AND MAR_ID = intID;
    WHEN varSentencia = 'INSERT' THEN
        INSERT INTO ptv_marca (MAR_EMP_ID, MAR_CODIGO, MAR_DESCRIPCION, MAR_SIGLA, MAR_ESTADO, MAR_USUARIO_CREA, MAR_FECHA_CREA, MAR_DIAS_DEVOLUCION, MAR_CODIGO_SAP)
        VALUES (intEmpID, varCodigo, varDescripcion, varSigla, intEstado, varUsuarioCrea, NOW(), intDias, varCodigoSap);
        SELECT LAST_INSERT_ID() AS MAR_ID;
    WHEN varSentencia = 'UPDATE' THEN
        UPDATE ptv_marca
        SET MAR_CODIGO = varCodigo, MAR_DESCRIPCION = varDescripcion, MAR_SIGLA = varSigla, MAR_ESTADO = intEstado,
            MAR_USUARIO_MODIFICA = varUsuarioCrea, MAR_FECHA_MODIFICA = NOW(), MAR_DIAS_DEVOLUCION = intDias, MAR_CODIGO_SAP = varCodigoSap
        WHERE MAR_EMP_ID = intEmpID AND MAR_ID = intID;
        SELECT intID AS MAR_ID;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_mantenimiento_marca', varSentencia);
    END CASE;
END //
DELIMITER ;
