-- prc_ptv_mantenimiento_bodega (clsBodega): bodegas de la empresa; BOG_FLAG_VENTA 1 marca una bodega que vende.
-- Sentencias: SELECT_ACTIVOS, SELECT_TIPO (por estado), SELECT_TODOS (por ubicacion: funSelectTodos la envia en
-- varTipoUbicacion, funSelectTodosMan en varUbicacion), SELECT_DESC (activas, por descripcion), SELECT_DESC_MAN (todas,
-- por descripcion), SELECT_PARAM, SELECT_UN_COMBO, SELECT_UNO, INSERT (devuelve el BOG_ID nuevo), UPDATE (devuelve el BOG_ID).
DELIMITER //
CREATE PROCEDURE prc_ptv_mantenimiento_bodega(
    IN varSentencia VARCHAR(50),
    IN intID INT,
    IN intEmpID INT,
    IN varTipoBodega VARCHAR(50),
    IN varDescripcion VARCHAR(200),
    IN varUbicacion VARCHAR(200),
    IN varTipoUbicacion VARCHAR(200),
    IN intEstado INT,
    IN varUsuarioCrea VARCHAR(50),
    IN intFlagVenta INT)
BEGIN
    CASE
    WHEN varSentencia = 'SELECT_ACTIVOS' THEN
        SELECT * FROM ptv_bodega WHERE BOG_EMP_ID = intEmpID AND BOG_ESTADO = intEstado ORDER BY BOG_DESCRIPCION;
    WHEN varSentencia = 'SELECT_TIPO' THEN
        SELECT BOG_ID, BOG_DESCRIPCION FROM ptv_bodega WHERE BOG_EMP_ID = intEmpID AND BOG_ESTADO = intEstado ORDER BY BOG_DESCRIPCION;
    WHEN varSentencia = 'SELECT_TODOS' THEN
        SELECT * FROM ptv_bodega
        WHERE BOG_EMP_ID = intEmpID AND IFNULL(BOG_UBICACION, '') LIKE CONCAT('%', COALESCE(varUbicacion, varTipoUbicacion, ''), '%')
        ORDER BY BOG_DESCRIPCION;
    WHEN varSentencia = 'SELECT_DESC' THEN
        SELECT BOG_ID, BOG_DESCRIPCION FROM ptv_bodega
        WHERE BOG_EMP_ID = intEmpID AND BOG_ESTADO = 1 AND IFNULL(BOG_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
        ORDER BY BOG_DESCRIPCION;
    WHEN varSentencia = 'SELECT_DESC_MAN' THEN
        SELECT * FROM ptv_bodega
        WHERE BOG_EMP_ID = intEmpID AND IFNULL(BOG_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
        ORDER BY BOG_DESCRIPCION;
    WHEN varSentencia = 'SELECT_PARAM' THEN
        SELECT * FROM ptv_bodega
        WHERE BOG_EMP_ID = intEmpID AND BOG_ESTADO = intEstado
          AND IFNULL(BOG_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
          AND IFNULL(BOG_TIPO_BODEGA, '') LIKE CONCAT('%', IFNULL(varTipoBodega, ''), '%')
          AND IFNULL(BOG_UBICACION, '') LIKE CONCAT('%', IFNULL(varUbicacion, ''), '%')
        ORDER BY BOG_DESCRIPCION;
    WHEN varSentencia = 'SELECT_UN_COMBO' THEN
        SELECT BOG_ID, BOG_DESCRIPCION FROM ptv_bodega WHERE BOG_EMP_ID = intEmpID AND BOG_ID = intID;
    WHEN varSentencia = 'SELECT_UNO' THEN
        SELECT * FROM ptv_bodega WHERE BOG_EMP_ID = intEmpID AND BOG_ID = intID;
    WHEN varSentencia = 'INSERT' THEN
        INSERT INTO ptv_bodega (BOG_EMP_ID, BOG_TIPO_BODEGA, BOG_DESCRIPCION, BOG_UBICACION, BOG_ESTADO, BOG_USUARIO_CREA, BOG_FECHA_CREA, BOG_FLAG_VENTA)
        VALUES (intEmpID, varTipoBodega, varDescripcion, varUbicacion, intEstado, varUsuarioCrea, NOW(), intFlagVenta);
        SELECT LAST_INSERT_ID() AS BOG_ID;
    WHEN varSentencia = 'UPDATE' THEN
        UPDATE ptv_bodega
        SET BOG_TIPO_BODEGA = varTipoBodega, BOG_DESCRIPCION = varDescripcion, BOG_UBICACION = varUbicacion, BOG_ESTADO = intEstado,
            BOG_USUARIO_MODIFICA = varUsuarioCrea, BOG_FECHA_MODIFICA = NOW(), BOG_FLAG_VENTA = intFlagVenta
        WHERE BOG_EMP_ID = intEmpID AND BOG_ID = intID;
        SELECT intID AS BOG_ID;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_mantenimiento_bodega', varSentencia);
    END CASE;
END //
DELIMITER ;
