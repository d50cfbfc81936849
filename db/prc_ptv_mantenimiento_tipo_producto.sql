-- prc_ptv_mantenimiento_tipo_producto (clsTipoProducto): tipos de producto de la empresa.
-- Sentencias: SELECT_TODOS (por estado), SELECT_DESC (por descripcion), SELECT_PARAM (descripcion y estado),
-- SELECT_UNO, INSERT (devuelve el TPR_ID nuevo), UPDATE (devuelve el TPR_ID).
DELIMITER //
CREATE PROCEDURE prc_ptv_mantenimiento_tipo_producto(
    IN varSentencia VARCHAR(50),
    IN intID INT,
    IN intEmpID INT,
    IN varDescripcion VARCHAR(200),
    IN intEstado INT,
    IN varUsuarioCrea VARCHAR(50))
BEGIN
    CASE varSentencia
    WHEN 'SELECT_TODOS' THEN
        SELECT * FROM ptv_tipo_producto WHERE TPR_EMP_ID = intEmpID AND TPR_ESTADO = intEstado ORDER BY TPR_DESCRIPCION;
    WHEN 'SELECT_DESC' THEN
        SELECT * FROM ptv_tipo_producto
        WHERE TPR_EMP_ID = intEmpID AND IFNULL(TPR_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
        ORDER BY TPR_DESCRIPCION;
    WHEN 'SELECT_PARAM' THEN
        SELECT * FROM ptv_tipo_producto
        WHERE TPR_EMP_ID = intEmpID AND TPR_ESTADO = intEstado
          AND IFNULL(TPR_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
        ORDER BY TPR_DESCRIPCION;
    WHEN 'SELECT_UNO' THEN
        SELECT * FROM ptv_tipo_producto WHERE TPR_EMP_ID = intEmpID AND TPR_ID = intID;
    WHEN 'INSERT' THEN
        INSERT INTO ptv_tipo_producto (TPR_EMP_ID, TPR_DESCRIPCION, TPR_ESTADO, TPR_USUARIO_CREA, TPR_FECHA_CREA)
        VALUES (intEmpID, varDescripcion, intEstado, varUsuarioCrea, NOW());
        SELECT LAST_INSERT_ID() AS TPR_ID;
    WHEN 'UPDATE' THEN
        UPDATE ptv_tipo_producto
        SET TPR_DESCRIPCION = varDescripcion, TPR_ESTADO = intEstado, TPR_USUARIO_MODIFICA = varUsuarioCrea, TPR_FECHA_MODIFICA = NOW()
        WHERE TPR_EMP_ID = intEmpID AND TPR_ID = intID;
        SELECT intID AS TPR_ID;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_mantenimiento_tipo_producto', varSentencia);
    END CASE;
END //
DELIMITER ;
