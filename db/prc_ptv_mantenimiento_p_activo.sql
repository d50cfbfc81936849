-- prc_ptv_mantenimiento_p_activo (clsPrincipioActivo): principios activos de la empresa y sus productos, con la
-- concentracion (ptv_producto_principio).
-- Sentencias: SELECT_ACTIVOS, SELECT_TIPO (por estado), SELECT_TODOS (por codigo), SELECT_DESC (activos, por descripcion),
-- SELECT_DESC_MAN (todos, por descripcion), SELECT_PARAM, SELECT_UN_COMBO, SELECT_UNO, INSERT (devuelve el PRA_ID nuevo),
-- UPDATE (devuelve el PRA_ID), INSERT_PROD_PACTIVO (devuelve el PRP_ID nuevo), UPDATE_PROD_PACTIVO (devuelve el PRP_ID),
-- SELECT_UN_PROD_PACT (un enlace), SELECT_ALL_PROD_PACT (los de un producto; PRA_ESTADO es el estado del enlace).
DELIMITER //
CREATE PROCEDURE prc_ptv_mantenimiento_p_activo(
    IN varSentencia VARCHAR(50),
    IN intID INT,
    IN intEmpID INT,
    IN intPrpID INT,
    IN intPrdID INT,
    IN varCodigo VARCHAR(50),
    IN varDescripcion VARCHAR(200),
    IN varConcentracion VARCHAR(100),
    IN intEstado INT,
    IN varUsuarioCrea VARCHAR(50))
BEGIN
    CASE
    WHEN varSentencia = 'SELECT_ACTIVOS' THEN
        SELECT * FROM ptv_principio_activo WHERE PRA_EMP_ID = intEmpID AND PRA_ESTADO = intEstado ORDER BY PRA_DESCRIPCION;
    WHEN varSentencia = 'SELECT_TIPO' THEN
        SELECT PRA_ID, PRA_DESCRIPCION FROM ptv_principio_activo WHERE PRA_EMP_ID = intEmpID AND PRA_ESTADO = intEstado ORDER BY PRA_DESCRIPCION;
    WHEN varSentencia = 'SELECT_TODOS' THEN
        SELECT * FROM ptv_principio_activo
        WHERE PRA_EMP_ID = intEmpID AND IFNULL(PRA_CODIGO, '') LIKE CONCAT('%', IFNULL(varCodigo, ''), '%')
        ORDER BY PRA_DESCRIPCION;
    WHEN varSentencia = 'SELECT_DESC' THEN
        SELECT PRA_ID, PRA_DESCRIPCION FROM ptv_principio_activo
        WHERE PRA_EMP_ID = intEmpID AND PRA_ESTADO = 1 AND IFNULL(PRA_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
        ORDER BY PRA_DESCRIPCION;
    WHEN varSentencia = 'SELECT_DESC_MAN' THEN
        SELECT * FROM ptv_principio_activo
        WHERE PRA_EMP_ID = intEmpID AND IFNULL(PRA_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
        ORDER BY PRA_DESCRIPCION;
    WHEN varSentencia = 'SELECT_PARAM' THEN
        SELECT * FROM ptv_principio_activo
        WHERE PRA_EMP_ID = intEmpID AND PRA_ESTADO = intEstado
          AND IFNULL(PRA_CODIGO, '') LIKE CONCAT('%', IFNULL(varCodigo, ''), '%')
          AND IFNULL(PRA_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
        ORDER BY PRA_DESCRIPCION;
    WHEN varSentencia = 'SELECT_UN_COMBO' THEN
        SELECT PRA_ID, PRA_DESCRIPCION FROM ptv_principio_activo WHERE PRA_EMP_ID = intEmpID AND PRA_ID = intID;
    WHEN varSentencia = 'SELECT_UNO' THEN
        SELECT * FROM ptv_principio_activo WHERE PRA_EMP_ID = intEmpID AND PRA_ID = intID;
    WHEN varSentencia = 'INSERT' THEN
        INSERT INTO ptv_principio_activo (PRA_EMP_ID, PRA_CODIGO, PRA_DESCRIPCION, PRA_ESTADO, PRA_USUARIO_CREA, PRA_FECHA_CREA)
        VALUES (intEmpID, varCodigo, varDescripcion, intEstado, varUsuarioCrea, NOW());
        SELECT LAST_INSERT_ID() AS PRA_ID;
    WHEN varSentencia = 'UPDATE' THEN
        UPDATE ptv_principio_activo
        SET PRA_CODIGO = varCodigo, PRA_DESCRIPCION = varDescripcion, PRA_ESTADO = intEstado,
            PRA_USUARIO_MODIFICA = varUsuarioCrea, PRA_FECHA_MODIFICA = NOW()
        WHERE PRA_EMP_ID = intEmpID AND PRA_ID = intID;
        SELECT intID AS PRA_ID;
    WHEN varSentencia IN ('SELECT_UN_PROD_PACT', 'SELECT_ALL_PROD_PACT') THEN
        SELECT a.PRA_ID, p.PRP_ID, p.PRD_ID, a.PRA_DESCRIPCION, p.PRP_ESTADO AS PRA_ESTADO, p.PRP_CONCENTRACION
        FROM ptv_producto_principio p JOIN ptv_principio_activo a ON a.PRA_ID = p.PRA_ID
        WHERE p.PRP_EMP_ID = intEmpID
          AND IF(varSentencia = 'SELECT_UN_PROD_PACT', p.PRP_ID = intPrpID, p.PRD_ID = intPrdID)
        ORDER BY a.PRA_DESCRIPCION;
    WHEN varSentencia = 'INSERT_PROD_PACTIVO' THEN
        INSERT INTO ptv_producto_principio (PRP_EMP_ID, PRD_ID, PRA_ID, PRP_CONCENTRACION, PRP_ESTADO, PRP_USUARIO_CREA, PRP_FECHA_CREA)
        VALUES (intEmpID, intPrdID, intID, varConcentracion, intEstado, varUsuarioCrea, NOW());
        SELECT LAST_INSERT_ID() AS PRP_ID;
    WHEN varSentencia = 'UPDATE_PROD_PACTIVO' THEN
        UPDATE ptv_producto_principio
        SET PRD_ID = intPrdID, PRA_ID = intID, PRP_CONCENTRACION = varConcentracion, PRP_ESTADO = intEstado,
            PRP_USUARIO_MODIFICA = varUsuarioCrea, PRP_FECHA_MODIFICA = NOW()
        WHERE PRP_EMP_ID = intEmpID AND PRP_ID = intPrpID;
        SELECT intPrpID AS PRP_ID;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_mantenimiento_p_activo', varSentencia);
    END CASE;
END //
DELIMITER ;
