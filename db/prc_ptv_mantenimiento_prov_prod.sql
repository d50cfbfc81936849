-- prc_ptv_mantenimiento_prov_prod (clsProductoProveedor): condiciones de un proveedor para un producto
-- (ptv_proveedor_producto: su codigo, PVF, descuento y bonificacion); el proveedor (TER_) es gen_proveedor.
-- Sentencias: SELECT_TIPO (proveedores por estado), SELECT_DESC (proveedores activos por razon social),
-- SELECT_DESCRIPCION_ALL (nombrada por funSelectDescripcionAll: proveedores en todo estado por razon social),
-- SELECT_UN_COMBO (un proveedor), SELECT_POR_PRODUCTO (las condiciones de un producto), SELECT_UNO (una condicion),
-- INSERT_PROD_PROV (devuelve el PPR_ID nuevo), UPDATE (devuelve el PPR_ID).
DELIMITER //
CREATE PROCEDURE prc_ptv_mantenimiento_prov_prod(
    IN varSentencia VARCHAR(50),
    IN intID INT,
    IN intEmpID INT,
    IN intPrdID INT,
    IN intTerID INT,
    IN varRazonSocial VARCHAR(200),
    IN varCodigo VARCHAR(50),
    IN decPVF DECIMAL(18,4),
    IN decDescuento DECIMAL(18,4),
    IN intBonificacion INT,
    IN intEstado INT,
    IN varUsuarioCrea VARCHAR(50))
BEGIN
    CASE
    WHEN varSentencia IN ('SELECT_TIPO', 'SELECT_DESC', 'SELECT_DESCRIPCION_ALL', 'SELECT_UN_COMBO') THEN
        SELECT PRV_ID AS TER_ID, PRV_RAZONSOCIAL AS TER_RAZONSOCIAL FROM gen_proveedor
        WHERE CASE varSentencia WHEN 'SELECT_TIPO' THEN PRV_ESTADO = intEstado
                                WHEN 'SELECT_UN_COMBO' THEN PRV_ID = intTerID
                                ELSE (varSentencia = 'SELECT_DESCRIPCION_ALL' OR PRV_ESTADO = 1)
                                     AND IFNULL(PRV_RAZONSOCIAL, '') LIKE CONCAT('%', IFNULL(varRazonSocial, ''), '%') END
        ORDER BY PRV_RAZONSOCIAL;
    WHEN varSentencia IN ('SELECT_POR_PRODUCTO', 'SELECT_UNO') THEN
        SELECT c.*, t.PRV_RAZONSOCIAL AS TER_RAZONSOCIAL
        FROM ptv_proveedor_producto c JOIN gen_proveedor t ON t.PRV_ID = c.TER_ID
        WHERE c.PPR_EMP_ID = intEmpID AND IF(varSentencia = 'SELECT_UNO', c.PPR_ID = intID, c.PRD_ID = intPrdID)
        ORDER BY t.PRV_RAZONSOCIAL;
    WHEN varSentencia = 'INSERT_PROD_PROV' THEN
        INSERT INTO ptv_proveedor_producto (PPR_EMP_ID, PRD_ID, TER_ID, PPR_CODIGO_PROVEEDOR, PPR_PVF, PPR_PTJE_DESCUENTO, PPR_BONIFICACION,
                                            PPR_ESTADO, PPR_USUARIO_CREA, PPR_FECHA_CREA)
        VALUES (intEmpID, intPrdID, intTerID, varCodigo, decPVF, decDescuento, intBonificacion, intEstado, varUsuarioCrea, NOW());
        SELECT LAST_INSERT_ID() AS PPR_ID;
    WHEN varSentencia = 'UPDATE' THEN
        UPDATE ptv_proveedor_producto
        SET PRD_ID = intPrdID, TER_ID = intTerID, PPR_CODIGO_PROVEEDOR = varCodigo, PPR_PVF = decPVF, PPR_PTJE_DESCUENTO = decDescuento,
            PPR_BONIFICACION = intBonificacion, PPR_ESTADO = intEstado, PPR_USUARIO_MODIFICA = varUsuarioCrea, PPR_FECHA_MODIFICA = NOW()
        WHERE PPR_EMP_ID = intEmpID AND PPR_ID = intID;
        SELECT intID AS PPR_ID;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_mantenimiento_prov_prod', varSentencia);
    END CASE;
END //
DELIMITER ;
