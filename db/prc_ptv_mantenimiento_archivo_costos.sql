-- prc_ptv_mantenimiento_archivo_costos (clsArchivoCostos): carga del archivo de costos; el codigo SAP es PRD_CODIGO.
-- Sentencias: SELECT_PRODUCTO (cuantos productos tienen ese codigo), SELECT_PRODUCTO_ALL (cuantas unidades de venta),
-- UPDATE_DATOS (PVP, costo, base e IVA segun el porcentaje decPorIVA en el precio de cada unidad del producto, los
-- del archivo divididos para el factor de la unidad; devuelve las filas cambiadas; el cambio de PVP queda en
-- ptv_precios_log).
-- Sentencia elegida para el metodo que la recibe:
--   funUpdateAll: UPDATE_ALL (lo de UPDATE_DATOS, y el PVF del proveedor intIdTercero para el producto, creando su
--   condicion si no existe).
DELIMITER //
CREATE PROCEDURE prc_ptv_mantenimiento_archivo_costos(
    IN varSentencia VARCHAR(50),
    IN intIdEmpresa INT,
    IN varCodigoSAP VARCHAR(50),
    IN decPVP DECIMAL(18,4),
    IN decCosto DECIMAL(18,4),
    IN decPorIVA DECIMAL(18,4),
    IN decPVF DECIMAL(18,4),
    IN varUsuario VARCHAR(50),
    IN intIdTercero INT)
BEGIN
    DECLARE intFilas INT;
    CASE
    WHEN varSentencia = 'SELECT_PRODUCTO' THEN
        SELECT COUNT(*) FROM ptv_producto WHERE PRD_EMP_ID = intIdEmpresa AND PRD_CODIGO = varCodigoSAP;
    WHEN varSentencia = 'SELECT_PRODUCTO_ALL' THEN
        SELECT COUNT(*) FROM ptv_producto p JOIN ptv_producto_unidad u ON u.PRD_ID = p.PRD_ID
        WHERE p.PRD_EMP_ID = intIdEmpresa AND p.PRD_CODIGO = varCodigoSAP;
    WHEN varSentencia IN ('UPDATE_DATOS', 'UPDATE_ALL') THEN
        UPDATE ptv_producto_precio r
        JOIN ptv_producto_unidad u ON u.PRU_ID = r.PRU_ID
        JOIN ptv_producto p ON p.PRD_ID = u.PRD_ID
        SET r.PPC_PVP = ROUND(decPVP / IFNULL(NULLIF(u.PRU_FACTOR, 0), 1), 4),
            r.PPC_COSTO = ROUND(decCosto / IFNULL(NULLIF(u.PRU_FACTOR, 0), 1), 4),
            r.PPC_BASE = ROUND(decPVP / (1 + decPorIVA / 100) / IFNULL(NULLIF(u.PRU_FACTOR, 0), 1), 4),
            r.PPC_IVA = ROUND(decPVP / IFNULL(NULLIF(u.PRU_FACTOR, 0), 1), 4) - ROUND(decPVP / (1 + decPorIVA / 100) / IFNULL(NULLIF(u.PRU_FACTOR, 0), 1), 4),
            r.PPC_USUARIO_MODIFICA = varUsuario, r.PPC_FECHA_MODIFICA = NOW()
        WHERE p.PRD_EMP_ID = intIdEmpresa AND p.PRD_CODIGO = varCodigoSAP;
        SET intFilas = ROW_COUNT();
        IF varSentencia = 'UPDATE_ALL' THEN
            UPDATE ptv_proveedor_producto r JOIN ptv_producto p ON p.PRD_ID = r.PRD_ID
            SET r.PPR_PVF = decPVF, r.PPR_USUARIO_MODIFICA = varUsuario, r.PPR_FECHA_MODIFICA = NOW()
            WHERE p.PRD_EMP_ID = intIdEmpresa AND p.PRD_CODIGO = varCodigoSAP AND r.TER_ID = intIdTercero;
            INSERT INTO ptv_proveedor_producto (PPR_EMP_ID, PRD_ID, TER_ID, PPR_PVF, PPR_ESTADO, PPR_USUARIO_CREA, PPR_FECHA_CREA)
            SELECT p.PRD_EMP_ID, p.PRD_ID, intIdTercero, decPVF, 1, varUsuario, NOW() FROM ptv_producto p
            WHERE p.PRD_EMP_ID = intIdEmpresa AND p.PRD_CODIGO = varCodigoSAP
              AND NOT EXISTS (SELECT 1 FROM ptv_proveedor_producto r WHERE r.PRD_ID = p.PRD_ID AND r.TER_ID = intIdTercero);
        END IF;
        SELECT intFilas;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_mantenimiento_archivo_costos', varSentencia);
    END CASE;
END //
DELIMITER ;
