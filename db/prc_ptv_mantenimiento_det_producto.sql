-- prc_ptv_mantenimiento_det_producto (clsDetalleProducto): unidades de venta de un producto (PRU_) y su precio (PPC_).
-- Sentencias: SELECT_POR_PRODUCTO y SELECT_POR_PRODUCTO_SERV (unidades, o unidades de servicio, del producto),
-- SELECT_POR_PRODUCTO_LOTE (unidades del producto con lotes con existencia en la bodega intBogID; 0 cualquiera),
-- SELECT_UNO (unidad intID con su precio intPPCID; 0 su precio), SELECT_UNO_LOTE (la misma si tiene el lote intTprID),
-- SELECT_UNO_SERVICIO (la misma si es de servicio), SELECT_PRECIOS, SELECT_DESC y SELECT_FACTOR (unidades por codigo,
-- tipo, descripcion, marca, categoria, tipo de unidad y bodega con inventario; vacio o 0 no filtra), SELECT_PRECIOS_SER
-- (lo mismo para servicios), INSERT e INSERT_SERVICIO (devuelven el PRU_ID nuevo), UPDATE y UPDATE_SERVICIO (unidad y
-- precio), UPDATE_PRECIO y UPDATE_PRECIO_SER (PVP y descuento), UPDATE_DESC (descuento), UPDATE_FACTOR (el factor llega
-- en intTprID). Todas las actualizaciones devuelven el PRU_ID; un cambio de PVP queda en ptv_precios_log (disparador).
-- Sentencias elegidas para los metodos que reciben la sentencia:
--   funSelectPorParamTBL: SELECT_PRECIOS, SELECT_DESC, SELECT_FACTOR o SELECT_PRECIOS_SER (todas sus columnas).
--   funSelectValidaDesc: SELECT_VALIDA_DESC (unidades del producto con descuento mayor que decDescuento).
--   funUpdateTBL: UPDATE_PRECIO, UPDATE_PRECIO_SER o UPDATE_DESC.
--   funUpdateTBLALL: UPDATE_TBL_ALL (PVP, base, IVA, descuento y costo de la unidad intID del producto intPrdID).
DELIMITER //
CREATE PROCEDURE prc_ptv_mantenimiento_det_producto(
    IN varSentencia VARCHAR(50),
    IN intID INT,
    IN intEmpID INT,
    IN intPrdID INT,
    IN intUdmID INT,
    IN varTipoUnidad VARCHAR(50),
    IN decPVP DECIMAL(18,4),
    IN decDescuento DECIMAL(18,4),
    IN intFactor INT,
    IN intEstado INT,
    IN varUsuarioCrea VARCHAR(50),
    IN varUsuarioMod VARCHAR(50),
    IN intPPCID INT,
    IN intTprID INT,
    IN varDescripcion VARCHAR(300),
    IN varCodigo VARCHAR(50),
    IN intMarID INT,
    IN varCategoria VARCHAR(200),
    IN intBogID INT,
    IN decPVPTBL DECIMAL(18,4),
    IN decBASETBL DECIMAL(18,4),
    IN decIVATBL DECIMAL(18,4),
    IN decDESCUENTOTBL DECIMAL(18,4),
    IN decCOSTOTBL DECIMAL(18,4))
BEGIN
    CASE
    WHEN varSentencia IN ('SELECT_POR_PRODUCTO', 'SELECT_POR_PRODUCTO_SERV') THEN
        SELECT * FROM vw_det_producto
        WHERE PRU_EMP_ID = intEmpID AND PRD_ID = intPrdID AND PRU_SERVICIO = (varSentencia = 'SELECT_POR_PRODUCTO_SERV')
        ORDER BY PRU_FACTOR;
    WHEN varSentencia = 'SELECT_POR_PRODUCTO_LOTE' THEN
        SELECT * FROM vw_det_producto v
        WHERE PRU_EMP_ID = intEmpID AND PRD_ID = intPrdID AND PRU_SERVICIO = 0
          AND EXISTS (SELECT 1 FROM ptv_inventario i JOIN ptv_det_inventario d ON d.INV_ID = i.INV_ID
                      WHERE i.PRU_ID = v.PRU_ID AND (IFNULL(intBogID, 0) = 0 OR i.BOG_ID = intBogID) AND d.DEI_CANTIDAD > 0)
        ORDER BY PRU_FACTOR;
    WHEN varSentencia IN ('SELECT_UNO', 'SELECT_UNO_LOTE', 'SELECT_UNO_SERVICIO') THEN
        SELECT * FROM vw_det_producto v
        WHERE PRU_EMP_ID = intEmpID AND PRU_ID = intID AND (IFNULL(intPPCID, 0) = 0 OR PPC_ID = intPPCID)
          AND (varSentencia <> 'SELECT_UNO_SERVICIO' OR PRU_SERVICIO = 1)
          AND (varSentencia <> 'SELECT_UNO_LOTE' OR IFNULL(intTprID, 0) = 0
               OR EXISTS (SELECT 1 FROM ptv_inventario i JOIN ptv_det_inventario d ON d.INV_ID = i.INV_ID
                          WHERE i.PRU_ID = v.PRU_ID AND d.DEI_ID = intTprID));
    WHEN varSentencia IN ('SELECT_PRECIOS', 'SELECT_DESC', 'SELECT_FACTOR', 'SELECT_PRECIOS_SER') THEN
        SELECT * FROM vw_det_producto v
        WHERE PRU_EMP_ID = intEmpID AND PRU_SERVICIO = (varSentencia = 'SELECT_PRECIOS_SER')
          AND IFNULL(PRD_CODIGO, '') LIKE CONCAT('%', IFNULL(varCodigo, ''), '%')
          AND (IFNULL(intTprID, 0) = 0 OR TPR_ID = intTprID)
          AND IFNULL(PRD_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
          AND (IFNULL(intMarID, 0) = 0 OR MAR_ID = intMarID)
          AND IFNULL(CAT_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varCategoria, ''), '%')
          AND IFNULL(PRU_TIPO_UNIDAD, '') LIKE CONCAT('%', IFNULL(varTipoUnidad, ''), '%')
          AND (IFNULL(intBogID, 0) = 0 OR EXISTS (SELECT 1 FROM ptv_inventario i WHERE i.PRU_ID = v.PRU_ID AND i.BOG_ID = intBogID))
        ORDER BY PRD_DESCRIPCION, PRU_FACTOR;
    WHEN varSentencia = 'SELECT_VALIDA_DESC' THEN
        SELECT * FROM vw_det_producto
        WHERE PRU_EMP_ID = intEmpID AND PRD_ID = intPrdID AND PPC_PORCENTAJE_DESCUENTO > decDescuento;
    WHEN varSentencia IN ('INSERT', 'INSERT_SERVICIO') THEN
        INSERT INTO ptv_producto_unidad (PRU_EMP_ID, PRD_ID, UDM_ID, PRU_TIPO_UNIDAD, PRU_FACTOR, PRU_ESTADO, PRU_SERVICIO)
        VALUES (intEmpID, intPrdID, intUdmID, varTipoUnidad, intFactor, intEstado, varSentencia = 'INSERT_SERVICIO');
        SET intID = LAST_INSERT_ID();
        INSERT INTO ptv_producto_precio (PRU_ID, PPC_PVP, PPC_PORCENTAJE_DESCUENTO, PPC_ESTADO, PPC_USUARIO_CREA, PPC_FECHA_CREA, PPC_USUARIO_MODIFICA)
        VALUES (intID, decPVP, decDescuento, 1, varUsuarioCrea, NOW(), varUsuarioMod);
        SELECT intID AS PRU_ID;
    WHEN varSentencia IN ('UPDATE', 'UPDATE_SERVICIO') THEN
        UPDATE ptv_producto_unidad
        SET PRD_ID = intPrdID, UDM_ID = intUdmID, PRU_TIPO_UNIDAD = varTipoUnidad, PRU_FACTOR = intFactor, PRU_ESTADO = intEstado
        WHERE PRU_EMP_ID = intEmpID AND PRU_ID = intID;
        UPDATE ptv_producto_precio r JOIN ptv_producto_unidad u ON u.PRU_ID = r.PRU_ID
        SET r.PPC_PVP = decPVP, r.PPC_PORCENTAJE_DESCUENTO = decDescuento, r.PPC_USUARIO_MODIFICA = varUsuarioCrea, r.PPC_FECHA_MODIFICA = NOW()
        WHERE u.PRU_EMP_ID = intEmpID AND u.PRU_ID = intID AND (IFNULL(intPPCID, 0) = 0 OR r.PPC_ID = intPPCID);
        SELECT intID AS PRU_ID;
    WHEN varSentencia IN ('UPDATE_PRECIO', 'UPDATE_PRECIO_SER', 'UPDATE_DESC') THEN
        UPDATE ptv_producto_precio r JOIN ptv_producto_unidad u ON u.PRU_ID = r.PRU_ID
        SET r.PPC_PVP = IF(varSentencia = 'UPDATE_DESC', r.PPC_PVP, decPVP), r.PPC_PORCENTAJE_DESCUENTO = decDescuento,
            r.PPC_USUARIO_MODIFICA = varUsuarioCrea, r.PPC_FECHA_MODIFICA = NOW()
        WHERE u.PRU_EMP_ID = intEmpID AND u.PRU_ID = intID AND (IFNULL(intPPCID, 0) = 0 OR r.PPC_ID = intPPCID);
        SELECT intID AS PRU_ID;
    WHEN varSentencia = 'UPDATE_FACTOR' THEN
        UPDATE ptv_producto_unidad SET PRU_FACTOR = intTprID WHERE PRU_EMP_ID = intEmpID AND PRU_ID = intID;
        SELECT intID AS PRU_ID;
    WHEN varSentencia = 'UPDATE_TBL_ALL' THEN
        UPDATE ptv_producto_precio r JOIN ptv_producto_unidad u ON u.PRU_ID = r.PRU_ID
        SET r.PPC_PVP = decPVPTBL, r.PPC_BASE = decBASETBL, r.PPC_IVA = decIVATBL, r.PPC_PORCENTAJE_DESCUENTO = decDESCUENTOTBL,
            r.PPC_COSTO = decCOSTOTBL, r.PPC_USUARIO_MODIFICA = varUsuarioCrea, r.PPC_FECHA_MODIFICA = NOW()
        WHERE u.PRU_EMP_ID = intEmpID AND u.PRU_ID = intID AND u.PRD_ID = intPrdID;
        SELECT intID AS PRU_ID;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_mantenimiento_det_producto', varSentencia);
    END CASE;
END //
DELIMITER ;
