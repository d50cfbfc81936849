-- prc_ptv_mantenimiento_producto (clsProducto): productos de la empresa, con su marca, categoria y tipo.
-- Sentencias: SELECT_ACTIVOS (por estado), SELECT_TODOS (por codigo), SELECT_UNO, SELECT (por codigo, barras, tipo,
-- descripcion, marca y categoria; texto vacio o id 0 no filtra), SELECT_TIPO_DESC y SELECT_SMP (tipos activos por
-- descripcion), SELECT_TIPO_DESC_NEW (tipos de los productos cuya descripcion coincide, de la marca intMarID si
-- viene), SELECT_TIPO_PRODUCTO (tipos que tienen productos, por descripcion del tipo), SELECT_TIPO_ID (el tipo
-- intTprID), INSERT (devuelve el PRD_ID nuevo), UPDATE (devuelve el PRD_ID).
DELIMITER //
CREATE PROCEDURE prc_ptv_mantenimiento_producto(
    IN varSentencia VARCHAR(50),
    IN intID INT,
    IN intEmpID INT,
    IN intMarID INT,
    IN intCatID INT,
    IN intTprID INT,
    IN varCodigo VARCHAR(50),
    IN varDescripcion VARCHAR(300),
    IN varCodigoBarras VARCHAR(50),
    IN varCategoria VARCHAR(200),
    IN intIVA INT,
    IN intICE INT,
    IN intLotes INT,
    IN intConsep INT,
    IN varTipoPercha VARCHAR(50),
    IN varTipoBandeja VARCHAR(50),
    IN intEstado INT,
    IN varUsuarioCrea VARCHAR(50),
    IN varDeducible VARCHAR(50),
    IN intCaducidad INT,
    IN varGenerico VARCHAR(100),
    IN varRegistro VARCHAR(100),
    IN varProcedencia VARCHAR(100))
BEGIN
    CASE
    WHEN varSentencia = 'SELECT_ACTIVOS' THEN
        SELECT * FROM vw_producto WHERE PRD_EMP_ID = intEmpID AND PRD_ESTADO = intEstado ORDER BY PRD_DESCRIPCION;
    WHEN varSentencia = 'SELECT_TODOS' THEN
        SELECT * FROM vw_producto
        WHERE PRD_EMP_ID = intEmpID AND IFNULL(PRD_CODIGO, '') LIKE CONCAT('%', IFNULL(varCodigo, ''), '%')
        ORDER BY PRD_DESCRIPCION;
    WHEN varSentencia = 'SELECT_UNO' THEN
        SELECT * FROM vw_producto WHERE PRD_EMP_ID = intEmpID AND PRD_ID = intID;
    WHEN varSentencia = 'SELECT' THEN
        SELECT * FROM vw_producto
        WHERE PRD_EMP_ID = intEmpID
          AND IFNULL(PRD_CODIGO, '') LIKE CONCAT('%', IFNULL(varCodigo, ''), '%')
          AND IFNULL(PRD_CODIGO_BARRAS, '') LIKE CONCAT('%', IFNULL(varCodigoBarras, ''), '%')
          AND (IFNULL(intTprID, 0) = 0 OR TPR_ID = intTprID)
          AND IFNULL(PRD_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
          AND (IFNULL(intMarID, 0) = 0 OR MAR_ID = intMarID)
          AND IFNULL(CAT_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varCategoria, ''), '%')
        ORDER BY PRD_DESCRIPCION;
    WHEN varSentencia IN ('SELECT_TIPO_DESC', 'SELECT_SMP') THEN
        SELECT TPR_ID, TPR_DESCRIPCION FROM ptv_tipo_producto
        WHERE TPR_EMP_ID = intEmpID AND TPR_ESTADO = 1 AND IFNULL(TPR_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
        ORDER BY TPR_DESCRIPCION;
    WHEN varSentencia = 'SELECT_TIPO_DESC_NEW' THEN
        SELECT DISTINCT TPR_ID, TPR_DESCRIPCION FROM vw_producto
        WHERE PRD_EMP_ID = intEmpID AND IFNULL(PRD_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
          AND (IFNULL(intMarID, 0) = 0 OR MAR_ID = intMarID)
        ORDER BY TPR_DESCRIPCION;
    WHEN varSentencia = 'SELECT_TIPO_PRODUCTO' THEN
        SELECT DISTINCT TPR_ID, TPR_DESCRIPCION FROM vw_producto
        WHERE PRD_EMP_ID = intEmpID AND IFNULL(TPR_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
        ORDER BY TPR_DESCRIPCION;
    WHEN varSentencia = 'SELECT_TIPO_ID' THEN
        SELECT TPR_ID, TPR_DESCRIPCION FROM ptv_tipo_producto WHERE TPR_EMP_ID = intEmpID AND TPR_ID = intTprID;
    WHEN varSentencia = 'INSERT' THEN
        INSERT INTO ptv_producto (PRD_EMP_ID, MAR_ID, CAT_ID, TPR_ID, PRD_CODIGO, PRD_DESCRIPCION, PRD_CODIGO_BARRAS, PRD_IVA, PRD_ICE,
            PRD_LOTES, PRD_CONSEP, PRD_TIPO_PERCHA, PRD_TIPO_BANDEJA, PRD_ESTADO, PRD_USUARIO_CREA, PRD_FECHA_CREA,
            PRD_TIPO_DEDUCIBLE, PRD_CADUCIDAD, PRD_GENERICO, PRD_REGISTRO, PRD_PROCEDENCIA)
        VALUES (intEmpID, intMarID, intCatID, intTprID, varCodigo, varDescripcion, varCodigoBarras, intIVA, intICE,
            intLotes, intConsep, varTipoPercha, varTipoBandeja, intEstado, varUsuarioCrea, NOW(),
            varDeducible, intCaducidad, varGenerico, varRegistro, varProcedencia);
        SELECT LAST_INSERT_ID() AS PRD_ID;
    WHEN varSentencia = 'UPDATE' THEN
        UPDATE ptv_producto
        SET MAR_ID = intMarID, CAT_ID = intCatID, TPR_ID = intTprID, PRD_CODIGO = varCodigo, PRD_DESCRIPCION = varDescripcion,
            PRD_CODIGO_BARRAS = varCodigoBarras, PRD_IVA = intIVA, PRD_ICE = intICE, PRD_LOTES = intLotes, PRD_CONSEP = intConsep,
            PRD_TIPO_PERCHA = varTipoPercha, PRD_TIPO_BANDEJA = varTipoBandeja, PRD_ESTADO = intEstado,
            PRD_USUARIO_MODIFICA = varUsuarioCrea, PRD_FECHA_MODIFICA = NOW(), PRD_TIPO_DEDUCIBLE = varDeducible,
            PRD_CADUCIDAD = intCaducidad, PRD_GENERICO = varGenerico, PRD_REGISTRO = varRegistro, PRD_PROCEDENCIA = varProcedencia
        WHERE PRD_EMP_ID = intEmpID AND PRD_ID = intID;
        SELECT intID AS PRD_ID;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_mantenimiento_producto', varSentencia);
    END CASE;
END //
DELIMITER ;
